/*
 * Converts between internal instrument objects (sample query, LIS response, sample result,
 * quality-control result) and HL7 v2 messages made of typed segments. ToMessage picks an encoder
 * from the value's runtime type. Each encoder builds MSH and the header segments, then appends OBX
 * segments whose set IDs come from a counter passed by ref, so the order of the Add calls fixes
 * their numbering; the finished list goes to TryAddSegments in one call. ToObject splits a message
 * into segments, picks a decoder from MSH-9 and MSH-11, and fills a new object from PID, PV1, ORC,
 * OBR, MSA and OBX. Graph output follows the instance's histGraph, scatterGraph and chromaGraph
 * settings and its protocolVersion, and most steps record their inputs through LisRecorder when
 * they end without success.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.CustomControls;
    using Quavito.Hematology.Libcommport;
    using Quavito.Hematology.LisServicePlatform;
    using Quavito.Hematology.Utility;
    using DimensionType = Quavito.Hematology.CommonTypes.DimensionType;

	/// <summary>
    /// Declares <see cref="HL7LisObjectConvertor"/> class. This class represents a HL7 obejct convertor.
    /// </summary>
    public class HL7LisObjectConvertor : LisObjectConvertorBase
    {
        /// <summary>
        /// Constant string value of data type IS.
        /// </summary>
        private const string DataTypeIS = "IS";

        /// <summary>
        /// First index of a list and the set ID of the first segment of a kind.
        /// </summary>
        private const int ZeroIndex = 0;

        /// <summary>
        /// Set ID given to the first segment of each kind, and the start value of the OBX and NTE
        /// set-ID counters. AddOBXSegment and AddNTESegment raise those counters by one for each
        /// segment they add, so the first OBX of a message is 1, the next 2, and so on.
        /// </summary>
        private const int OneIndex = 1;

        /// <summary>
        /// Constant string value of data type ST.
        /// </summary>
        private const string DataTypeST = "ST";

        /// <summary>
        /// Constant string value of data type NM.
        /// </summary>
        private const string DataTypeNM = "NM";

        /// <summary>
        /// Constant string value of data type ED.
        /// </summary>
        private const string DataTypeEd = "ED";

        /// <summary>
        /// Constant string value of msg type ORM.
        /// </summary>
        private static string[] analyzerQueryMsgType = new string[] { "ORM", "O01" };

        /// <summary>
        /// Constant string value of msg type ORR.
        /// </summary>
        private static string[] analyzerResponseMsgType = new string[] { "ORR", "O02" };

        /// <summary>
        /// Constant string value of msg type ORU.
        /// </summary>
        private static string[] analyzerResultMsgType = new string[] { "ORU", "R01" };

        /// <summary>
        /// Service keys that ParseOBX checks before every other group. An OBX whose OBX-3 code and
        /// coding system match encodeSys.Services for one of these keys takes that key as its id,
        /// and no parameter, alert or graph lookup is tried for it.
        /// </summary>
        private static string[] serviceAttributes = new string[] { "Count" };

        /// <summary>
        /// Constant string value of version of HL7 protocol.
        /// </summary>
        private const string Version = "2.3.1";

        /// <summary>
        /// Constant string value of character of UNICODE.
        /// </summary>
        private const string CharacterSet = "UNICODE";

        /// <summary>
        /// Constant string value of MessageProcessingID of Sample Msg.
        /// </summary>
        private const string SampleMessageProcessingID = "P";

        /// <summary>
        /// Constant string value of MessageProcessingID of Quality Msg.
        /// </summary>
        private const string QCMessageProcessingID = "Q";

        /// <summary>
        /// Constant string value of sample type of HM.
        /// </summary>
        private const string SampleTypeHM = "HM";

        /// <summary>
        /// Constant string value of status of final.
        /// </summary>
        private const string ObxStatusFinal = "F";

        /// <summary>
        /// Constant string value of NTE-2 Source of comment.
        /// </summary>
        private const string NTEStatusSourceOfComment = "P";

        /// <summary>
        /// Constant string value of NTE-4 Comment type.
        /// </summary>
        private const string NTEStatusCommentType = "GR";

        /// <summary>
        /// Separator of flags.
        /// </summary>
        private const char FlagsSeperator = '~';

        /// <summary>
        /// Constant string value of Stream Encoding Base64.
        /// </summary>
        private const string StreamEncodingBase64 = "Base64";

        /// <summary>
        /// Constant string value of StreamType Image.
        /// </summary>
        private const string StreamTypeImage = "Image";

        /// <summary>
        /// Constant string value of StreamType Application.
        /// </summary>
        private const string StreamTypeApplication = "Application";

        /// <summary>
        /// Constant string value of StreamSubType BMP.
        /// </summary>
        private const string StreamSubTypeBmp = "BMP";
        
        /// <summary>
        /// Constant string value of StreamSubType Octer.
        /// </summary>
        private const string StreamSubTypeOcter = "Octer-stream";
        
        /// <summary>
        /// Constant string value of StreamSubType JPEG.
        /// </summary>
        private const string StreamSubTypeJpeg = "JPEG";

        /// <summary>
        /// Constant string value of CodeReason New Order of OrderControlCode.
        /// </summary>
        private const string OrderControlCodeReasonNewOrder = "NW";

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7LisObjectConvertor"/> class.
        /// </summary>
        /// <param name="srcProtocolVersion">name of src protocol</param>
        /// <param name="withCrp">whether crp convertor generated</param>
        /// <param name="srcHistGraph">hist graph.</param>
        /// <param name="srcScatterGraph">scatter graph.</param>
        /// <param name="srcChromaGraph">chroma graph.</param>
        public HL7LisObjectConvertor(string srcProtocolVersion, bool withCrp, CommunicationGraphData srcHistGraph, CommunicationGraphData srcScatterGraph, CommunicationGraphData srcChromaGraph = CommunicationGraphData.None)
            : base(srcProtocolVersion, withCrp, srcHistGraph, srcScatterGraph, srcChromaGraph)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7LisObjectConvertor"/> class.
        /// </summary>
        /// <param name="src">HL7LisObjectConvertor object used to clone to a new object.</param>
        public HL7LisObjectConvertor(HL7LisObjectConvertor src)
            : base(src)
        {
        }

        /// <summary>
        /// Clone an Object that have the same value of current object.
        /// </summary>
        /// <returns>Cloned object.</returns>
        public override object Clone()
        {
            // Builds the copy through the copy constructor, which hands this instance to the base
            // copy constructor. The class declares no instance fields of its own, so the base copy
            // is the whole state.
            return new HL7LisObjectConvertor(this);
        }

        /// <summary>
        /// Determines whether the specified ILisObjectConvertor object is equal to the current ILisObjectConvertor object.
        /// </summary>
        /// <param name="other">The ILisObjectConvertor object to compare with the current object.</param>
        /// <returns>Return true if other object is euqal. Otherwise, false.</returns>
        public override bool Equals(ILisObjectConvertor other)
        {
            // The as cast turns any convertor that is not an HL7LisObjectConvertor into null
            // before the base comparison runs. The base overload therefore decides equality, and
            // null stands for a convertor of any other kind.
            return Equals((LisObjectConvertorBase)(other as HL7LisObjectConvertor));
        }

        /// <summary>
        /// Encoding application/query message, application/response message, application/result or application/QC result to LisMessage.
        /// </summary>
        /// <param name="value">application/query message, application/response message, application/result or application/QC result to encode.</param>
        /// <param name="msg">encoding buffer.</param>
        /// <returns>Return true if encoding successfully.Otherwise,false.</returns>
        public override bool ToMessage(object value, LisMessage msg)
        {
            // Declared outside the try so the finally block can log which encoder was chosen and
            // what it returned, even when the try leaves early.
            Func<object, LisMessage, bool> toMessageFunc = null;
            bool toMessageRes = false;
            bool isSuccess = false;

            // Each early return leaves isSuccess false, so the finally block logs the value, the
            // message and the encoder. An exception thrown inside an encoder also runs this log
            // before it propagates, for example the ArgumentNullException an encoder raises for a
            // null msg.
            try
            {
                // Chooses the encoder by runtime type: AnalyzerResponse, AnalyzerQuery,
                // AnalyzerResult or LisQCResult. Any other type, null included, yields no encoder,
                // and ToMessage returns false without touching msg.
                toMessageFunc = GetsToMessage(value);
                if (null == toMessageFunc)
                {
                    return false;
                }

                // The encoder writes its segments into msg through TryAddSegments. False means a
                // required segment could not be built or the segments could not be added.
                toMessageRes = toMessageFunc(value, msg);
                if (!toMessageRes)
                {
                    return false;
                }

                // Only reached when an encoder exists and reports success. This is the one path
                // that skips the failure log.
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.ToMessage:fail, value is {0}, msg is {1}, func is {2}, toMessageRes is {3}, isSuccess is {4}.",
                        value,
                        msg,
                        toMessageFunc,
                        toMessageRes,
                        isSuccess);
                }
            }

            return true;
        }

        /// <summary>
        /// Decoding LisMessage to a application/query message, application/response message, application/result or application/QC result.
        /// </summary>
        /// <param name="msg">LisMessage that is to be decoded.</param>
        /// <param name="reserve">reserved parameter.</param>
        /// <returns>Return null if decoding fail, otherwise return application/query message, application/response message, application/result or application/QC result.</returns>
        public override object ToObject(LisMessage msg, object reserve = null)
        {
            // A null message throws. Every other failure in this method returns null and is logged
            // instead.
            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            List<ILisMsgSegment> segments = null;
            Func<IList<ILisMsgSegment>, object> toObjectFunc = null;
            object ret = null;
            bool isSuccess = false;
            try
            {
                // Splits msg into typed segments. A null result means the message could not be
                // split, and decoding ends with null.
                segments = GetsSegments(msg);
                if (null == segments)
                {
                    return null;
                }

                // The decoder is chosen from the first segment, which must be MSH. Its message
                // type and processing ID select the decoder, as GetsToObject shows.
                toObjectFunc = GetsToObject(segments);
                if (null == toObjectFunc)
                {
                    return null;
                }

                ret = toObjectFunc(segments);
                // A decoder signals failure by returning null. That keeps isSuccess false, so the
                // finally block records the message, its segments and the decoder used.
                isSuccess = (null != ret);
                return ret;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.ToObject:fail, msg is {0}, segments is {1}, func is {2}, ret is {3}, isSuccess is {4}.",
                        msg,
                        segments,
                        toObjectFunc,
                        ret,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Check whether send InstrumentName.
        /// </summary>
        /// <param name="protocolVersion">version of communication protocol.</param>
        /// <param name="instrumentName">InstrumentName.</param>
        /// <returns>Return true if shall send InstrumentName. Otherwise, false.</returns>
        private static bool NeedSendInstrumentName(string protocolVersion, string instrumentName)
        {
            // The three version tests are ORed. Any one of them qualifies the protocol version for
            // sending the extra identification OBX items.
            bool isVersionAboveVetXpert = LisProtocolWords.IsLabXpertVersion(protocolVersion)
                || LisProtocolWords.IsVersionAbove(protocolVersion, "BC6800HL7V6")
                || LisProtocolWords.IsBC6000Version(protocolVersion);

            // Both conditions must hold. For example, a qualifying version with an empty name
            // returns false, and ToMessageAnalyzerResult or ToMessageAnalyzerQCResult then writes
            // no instrument-name OBX.
            return isVersionAboveVetXpert && !string.IsNullOrEmpty(instrumentName);
        }

        /// <summary>
        /// Applies the same version gate as NeedSendInstrumentName, here to the sample's serial
        /// number. An empty or null serial number returns false, so ToMessageAnalyzerResponse
        /// leaves the serial-number OBX out.
        /// </summary>
        private static bool NeedSendSerialNumber(string protocolVersion, string serialNumber)
        {
            bool isVersionAboveVetXpert = LisProtocolWords.IsLabXpertVersion(protocolVersion)
                || LisProtocolWords.IsVersionAbove(protocolVersion, "BC6800HL7V6")
                || LisProtocolWords.IsBC6000Version(protocolVersion);

            return isVersionAboveVetXpert && !string.IsNullOrEmpty(serialNumber);
        }

        /// <summary>
        /// To object query.
        /// </summary>
        /// <param name="segments">LisMsg to decode.</param>
        /// <returns>Query object.</returns>
        private object ToObjectAnalyzerQuery(IList<ILisMsgSegment> segments)
        {
            // A null list throws. Missing MSH or ORC segments return null instead, so only an
            // absent list is treated as a caller error.
            if (null == segments)
            {
                throw new ArgumentNullException("segments");
            }

            HL7Msh msh = null;
            HL7Orc orc = null;

            AnalyzerQuery query = null;
            bool isSuccess = false;
            try
            {
                // Takes the first MSH and the first ORC anywhere in the list. A query needs no
                // other segment types, and any other segments are ignored.
                msh = segments.FirstOrDefault(seg => seg is HL7Msh) as HL7Msh;
                orc = segments.FirstOrDefault(seg => seg is HL7Orc) as HL7Orc;

                // A query needs both segments: MSH supplies the control ID and ORC supplies the
                // sample ID. If either is absent, the query is not built and the failure is
                // logged.
                if (null == msh || null == orc)
                {
                    return null;
                }

                string sampleID = string.Empty;
                ItemType projectType = ItemType.Blood;
                // Reads the sample ID only from ORC-3, the field ToMessageAnalyzerQuery writes it
                // to. Project type falls back to Blood when the ORC project-type field is absent
                // or holds a value with no mapping.
                ParseOrc(orc, new int[] { 3 }, out sampleID, out projectType);
                // Stays empty, so a decoded query never carries an instrument serial number. The
                // fourth constructor argument is also empty.
                string instrumentSN = string.Empty;
                // MSH-10 becomes the query's control ID, so later messages can refer to the
                // message that asked.
                query = new AnalyzerQuery(sampleID, msh.MsgId, projectType, string.Empty, instrumentSN);
                isSuccess = true;
                // Setting isSuccess before the return keeps the finally block from logging a
                // successful decode.
                return query;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.ToObjectAnalyzerQuery:fail, segments is {0}, msh is {1}, orc is {2}, ret is {3}, isSuccess is {4}.",
                        segments,
                        msh,
                        orc,
                        query,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Encode MSH segment to a LisMessage.
        /// </summary>
        /// <param name="msg">LisMessage that is to encode Msh segment.</param>
        /// <param name="msgCtrlID">MSH-10</param>
        /// <param name="msgType">MSH-9</param>
        /// <param name="msgProcessingID">MSH-11</param>
        /// <param name="instrumentType">MSH-4</param>
        /// <returns>the encoded Msh segment</returns>
        private HL7Msh EncodeMsh(LisMessage msg, int msgCtrlID, string[] msgType, string msgProcessingID, InstrumentType instrumentType = InstrumentType.None)
        {
            // Null checks run before the try, so these errors throw without the failure log below.
            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            if (null == msgType)
            {
                throw new ArgumentNullException("msgtype");
            }

            // An empty processing ID throws like a null one. GetsToObject routes ORU messages by
            // this value: only P and Q are decoded.
            if (string.IsNullOrEmpty(msgProcessingID))
            {
                throw new ArgumentNullException("msgProcessingID");
            }

            bool addMsgTypeRes = false;
            bool isSuccess = false;
            try
            {
                HL7Msh retMsh = new HL7Msh(msg);
                retMsh.AddField((int)HL7Msh.Fields.SendingApp, SendingApp);
                // With a known instrument type, MSH-4 gets three components: facility, category
                // text and localized instrument name. With InstrumentType.None it carries only
                // SendingFacility.
                if (InstrumentType.None != instrumentType)
                {
                    List<Quavito.Hematology.CommonTypes.InstrumentClassInfo> data = InstrumentService.Instance.GetInstrumentGroup();
                    // Looks up the configured class info whose CurInstrument equals the requested
                    // type. The requested type must be present in the instrument group, because
                    // its category and SerialIDS are read next.
                    Quavito.Hematology.CommonTypes.InstrumentClassInfo instrumentClassInfo = data.FirstOrDefault(p => p.CurInstrument == instrumentType);
                    // Defaults to the hematology text. Only the Biochemical category switches to
                    // the chemistry text; BloodCell and any other category keep the default.
                    string instrumentCategory = "Hematology Analyzer";
                    switch (instrumentClassInfo.InstrumentCategory)
                    {
                        case InstrumentCategory.BloodCell:
                            instrumentCategory = "Hematology Analyzer";
                            break;
                        case InstrumentCategory.Biochemical:
                            instrumentCategory = "Chemistry Analyzer";
                            break;
                        default:
                            break;
                    }

                    // Resolves SerialIDS through ResManager.GetStrOrId. The result becomes the
                    // third MSH-4 component.
                    string instrumentName = ResManager.GetStrOrId(instrumentClassInfo.SerialIDS);

                    retMsh.AddField((int)HL7Msh.Fields.SendingFacility, SendingFacility, instrumentCategory, instrumentName);
                }
                else
                {
                    retMsh.AddField((int)HL7Msh.Fields.SendingFacility, SendingFacility);
                }

                // MSH-7 creation time is taken from DateTimeHelper.Now when the segment is built,
                // not from the encoded object.
                retMsh.CreateTime = DateTimeHelper.Now;
                // MSH-9 is the only MSH field whose AddField result is checked. A false result
                // makes EncodeMsh return null, and every caller then fails its whole ToMessage.
                addMsgTypeRes = retMsh.AddField((int)HL7Msh.Fields.MsgType, msgType);
                if (!addMsgTypeRes)
                {
                    return null;
                }

                // MSH-10. Each caller passes msg.MsgId, so the control ID belongs to the message
                // being built, not to the encoded object.
                retMsh.MsgId = msgCtrlID;
                retMsh.ProcessingId = msgProcessingID;
                retMsh.Version = Version;
                // Uses the largest key in DicProtocolVersion by the key type's default ordering.
                // The protocol version written here is therefore the highest registered one,
                // whatever this convertor's own protocolVersion is.
                retMsh.ProtocolVersion = ProtocolVersionManageLISThirdParty.Instance.DicProtocolVersion.Keys.Max();
                retMsh.CharacterSet = CharacterSet;
                // Only reached after every field is set. An exception while filling the fields
                // leaves isSuccess false and is logged.
                isSuccess = true;
                return retMsh;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.EncodeMsh:fail, msg is {0}, msgCtrlID is {1}, msgType is {2}, msgProcessingID is {3}, addMsgTypeRes is {4}, isSuccess is {5}.",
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
        /// Encode Orc segment to a LisMessage.
        /// </summary>
        /// <param name="msg">LisMessage that is to encode Orc segment.</param>
        /// <param name="orderCtrlID">ORC-1</param>
        /// <param name="sampleIDIndex">the index of sampleId of ORC segment</param>
        /// <param name="sampleID">ORC-sampleIDIndex</param>
        /// <param name="needAddProjectType">whether Orc segment need ProjectType</param>
        /// <param name="projectType">ORC-4</param>
        /// <param name="orderStatus">ORC-5</param>
        /// <param name="orderParameter">Reserved argument.</param>
        /// <returns>the encoded Orc segment</returns>
        private HL7Orc EncodeOrc(LisMessage msg, string orderCtrlID, int sampleIDIndex, string sampleID, bool needAddProjectType, string projectType, string orderStatus, LisOrderParameters orderParameter)
        {
            // Only msg is checked. Null strings for the other arguments are left to each AddField
            // call, whose boolean result decides whether the segment survives.
            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            bool addOrderCtrlIDRes = false;
            bool addSampleIDRes    = false;
            bool addProjectTypeRes = false;
            bool addOrderStatusRes = false;
            bool isSuccess       = false;
            try
            {
                HL7Orc retOrc = new HL7Orc(msg);
                // ORC-1 order control code. Callers pass RF for sample queries and AF for
                // responses. A rejected field ends the build with null.
                addOrderCtrlIDRes = retOrc.AddField((int)HL7Orc.Fields.OrderCtrlID, orderCtrlID);
                if (!addOrderCtrlIDRes)
                {
                    return null;
                }

                // The sample ID goes to a field chosen by the caller: index 3 for queries and 2
                // for responses. On decode, ParseOrc reads index 3 for queries and tries 2 then 3
                // for responses.
                addSampleIDRes = retOrc.AddField(sampleIDIndex, sampleID);
                if (!addSampleIDRes)
                {
                    return null;
                }

                // Project type is written only when the caller reports support through
                // IsSupportProjectType. If it is written, a failed AddField fails the segment.
                if (needAddProjectType)
                {
                    addProjectTypeRes = retOrc.AddField((int)HL7Orc.Fields.ProjectType, projectType);
                    if (!addProjectTypeRes)
                    {
                        return null;
                    }
                }

                // Both callers pass an empty status, but the AddField result still decides whether
                // the segment is returned.
                addOrderStatusRes = retOrc.AddField((int)HL7Orc.Fields.OrderStatus, orderStatus);
                if (!addOrderStatusRes)
                {
                    return null;
                }

                // Order parameters are optional. When present, they add rack and tube, the order
                // serial number and the new-order reason code. Their AddField results do not
                // affect whether the segment is returned.
                if (null != orderParameter)
                {
                    // Rack ID and tube ID go as two components of a single field, each passed
                    // through ToText first.
                    retOrc.AddField((int)HL7Orc.Fields.LocalField1, ToText(orderParameter.RackID), ToText(orderParameter.TubeID));
                    retOrc.AddField((int)HL7Orc.Fields.LocalField2, orderParameter.OrderSerialNo);
                    retOrc.AddField((int)HL7Orc.Fields.OrderControlCodeReason, OrderControlCodeReasonNewOrder);
                }

                // Reached only when the control code, sample ID, optional project type and status
                // were all accepted.
                isSuccess = true;
                return retOrc;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.EncodeOrc:fail, msg is {0}, orderCtrlID is {1}, sampleIDIndex is {2}, sampleID is {3}, needAddProjectType is {4}, projectType is {5}, orderStatus is {6}, addOrderCtrlIDRes is {7}, addSampleIDRes is {8}, addProjectTypeRes is {9}, addOrderStatusRes is {10}, isSuccess is {11}.",
                        msg,
                        orderCtrlID,
                        sampleIDIndex,
                        sampleID,
                        needAddProjectType,
                        projectType,
                        orderStatus,
                        addOrderCtrlIDRes,
                        addSampleIDRes,
                        addProjectTypeRes,
                        addOrderStatusRes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Encode Pid segment to a LisMessage.
        /// </summary>
        /// <param name="msg">LisMessage that is to encode Pid segment.</param>
        /// <param name="setID">Pid segment setID.</param>
        /// <param name="patientInfo">patient information.</param>
        /// <returns>the encoded Pid segment</returns>
        private static HL7Pid EncodePid(LisMessage msg, int setID, PatientInfo patientInfo)
        {
            // Both checks throw. The caller always gets a segment or an exception, never null.
            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            if (null == patientInfo)
            {
                throw new ArgumentNullException("patientInfo");
            }

            HL7Pid retPid = new HL7Pid(msg);
            // PID-1 holds the set ID; both callers pass OneIndex.
            retPid.AddField((int)HL7Pid.Fields.SetID, setID);
            // PID-3 gets the patient ID followed by three empty components and the fixed
            // identifier-type text MR in the fifth place. ParsePid reads back only component 0.
            retPid.AddField((int)HL7Pid.Fields.PatientID, patientInfo.PatientID, string.Empty, string.Empty, string.Empty, "MR");
            // Two name components in order: patient name, then owner name.
            retPid.AddField((int)HL7Pid.Fields.PatientName, patientInfo.PatientName, patientInfo.OwnerName);
            // The birth date is written only when known. ParsePid sets Birthday to null when the
            // field is absent, so an unknown date survives a round trip.
            if (null != patientInfo.Birthday)
            {
                retPid.AddField((int)HL7Pid.Fields.BirthDate, patientInfo.Birthday.Value);
            }

            // Gender is written as text. ParsePid reads back the first component of this field.
            retPid.AddField((int)HL7Pid.Fields.Sex, patientInfo.Gender);
            return retPid;
        }

        /// <summary>
        /// Encode Pid segment to a LisMessage.
        /// </summary>
        /// <param name="msg">LisMessage that is to encode Pid segment.</param>
        /// <param name="setID">Pid segment setID.</param>
        /// <param name="info">quality information.</param>
        /// <returns>the encoded Pid segment</returns>
        private static HL7Pid EncodePid(LisMessage msg, int setID, QualityInfo info)
        {
            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            if (null == info)
            {
                throw new ArgumentNullException("info");
            }

            // The QC variant reuses patient fields: lot number goes in the patient ID field and
            // ValidDateTime in the birth-date field. ParseQCPid reads both back from the same
            // fields.
            HL7Pid retPid = new HL7Pid(msg);
            retPid.AddField((int)HL7Pid.Fields.SetID, setID);
            retPid.AddField((int)HL7Pid.Fields.PatientID, info.LotNo);
            // The valid date is optional. With no value the field is left out, and ParseQCPid
            // yields a null ValidDateTime.
            if (null != info.ValidDateTime)
            {
                retPid.AddField((int)HL7Pid.Fields.BirthDate, info.ValidDateTime.Value);
            }

            return retPid;
        }

        /// <summary>
        /// Encode Pv1 segment to a LisMessage.
        /// </summary>
        /// <param name="msg">LisMessage that is to encode Pv1 segment.</param>
        /// <param name="setID">Pv1 segment setID.</param>
        /// <param name="patientInfo">patient information.</param>
        /// <returns>the encoded Pv1 segment</returns>
        private static HL7PV1 EncodePv1(LisMessage msg, int setID, PatientInfo patientInfo)
        {
            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            if (null == patientInfo)
            {
                throw new ArgumentNullException("patientInfo");
            }

            // Both arguments are checked before this point, so the segment is always returned.
            HL7PV1 retPv1 = new HL7PV1(msg);
            retPv1.AddField((int)HL7PV1.Fields.SetID, setID);
            // The patient type field carries AnimalType. On decode, ParsePv1 stores the first
            // component of the same field in PatientType.
            retPv1.AddField((int)HL7PV1.Fields.PatientType, patientInfo.AnimalType);
            // PV1-3 has three components: department, an empty middle component, and bed number.
            // ParsePv1 reads index 0 as department and index 2 as bed.
            retPv1.AddField((int)HL7PV1.Fields.AssignedPatientLocation, patientInfo.Department, string.Empty, patientInfo.BedNo);
            // The charge type occupies its own field. ParsePv1 reads its first component back.
            retPv1.AddField((int)HL7PV1.Fields.ChargeType, patientInfo.ChargeType);
            return retPv1;
        }

        /// <summary>
        /// Encode NTE segment to a LisMessage.
        /// </summary>
        /// <param name="msg">LisMessage that is to encode NTE segment.</param>
        /// <param name="setID">NTE segment setID.</param>
        /// <param name="comment">the content of NTE</param>
        /// <returns>the encoded NTE segment</returns>
        private static HL7NTE EncodeNTE(LisMessage msg, int setID, string comment)
        {
            // Only setID and comment vary. Source of comment and comment type are the fixed
            // constants. AddNTESegment keeps empty comments from reaching this method.
            HL7NTE retNte = new HL7NTE(msg);
            retNte.AddField((int)HL7NTE.Fields.SetID, setID);
            retNte.AddField((int)HL7NTE.Fields.SourceOfComment, NTEStatusSourceOfComment);
            retNte.AddField((int)HL7NTE.Fields.Comment, comment);
            retNte.AddField((int)HL7NTE.Fields.CommentType, NTEStatusCommentType);
            return retNte;
        }

        /// <summary>
        /// Encode Obx segment to a LisMessage.
        /// </summary>
        /// <param name="msg">LisMessage that is to encode Obx segment.</param>
        /// <param name="setID">the order number of segment in msg according to msg fomat</param>
        /// <param name="datatype">OBX-2</param>
        /// <param name="code">OBX-3</param>
        /// <param name="value">OBX-5</param>
        /// <param name="unit">OBX-6</param>
        /// <param name="range">OBX-7</param>
        /// <param name="flags">OBX-8</param>
        /// <param name="userflags">OBX-13</param>
        /// <param name="resultSignOperaror">OBX-16(1)</param>
        /// <param name="resultSignTime">OBX-14</param>
        /// <returns>the encoded Obx segment</returns>
        private static HL7Obx EncodeOBX(LisMessage msg, int setID, string datatype, LisCodeElement code, string[] value, string unit, string range, string[] flags, string[] userflags, string resultSignOperaror, DateTime? resultSignTime)
        {
            // Without an identifier there is no OBX. Returning null makes AddOBXSegment skip the
            // item without using up a set ID. This is how a missing code element drops an
            // attribute silently.
            if (null == code)
            {
                return null;
            }

            HL7Obx retObx = new HL7Obx(msg);
            // OBX-1 is set through SegNo instead of AddField, from the counter the caller holds.
            retObx.SegNo = setID;
            retObx.AddField((int)HL7Obx.Fields.ValueType, datatype);
            // OBX-3 is written as code id, name and coding system. ParseOBX matches on components
            // 0 and 2 only.
            retObx.AddField((int)HL7Obx.Fields.ObserveIdentifier, EncodeElementToComponents(code));
            // OBX-5 receives every component of value. For ED payloads these are the five
            // components built by the graph methods. ParseOBX reads back only the last one.
            retObx.AddField((int)HL7Obx.Fields.ObserveValue, value);
            retObx.AddField((int)HL7Obx.Fields.Units, unit);
            retObx.AddField((int)HL7Obx.Fields.RefRange, range);
            // Empty entries are dropped before joining with '~': flags { "H", "" } give "H", and {
            // "H", "A" } give "H~A". If nothing remains, OBX-8 is not written. Both flags and
            // userflags must be non-null arrays.
            var flagsValid = flags.Where((f) => !string.IsNullOrEmpty(f));
            if (flagsValid.Count() > 0)
            {
                retObx.AddFixedField((int)HL7Obx.Fields.AbnormalTags, string.Join(FlagsSeperator.ToString(), flagsValid));
            }

            // OBX-11 is always F, final, for every OBX this class writes.
            retObx.AddField((int)HL7Obx.Fields.ObservResultStatus, ObxStatusFinal);
            // User-defined flags follow the same rule as OBX-8: empties are removed, the rest are
            // joined with '~', and an all-empty array writes nothing.
            var userFlagsValid = userflags.Where((f) => !string.IsNullOrEmpty(f));
            if (userFlagsValid.Count() > 0)
            {
                retObx.AddFixedField((int)HL7Obx.Fields.UserDefinedAccessChecks, string.Join(FlagsSeperator.ToString(), userFlagsValid));
            }

            // Review time and responsible observer are set only when the caller supplies them.
            // Among the callers here, only the scanning methods pass a signer or a time; all
            // others pass an empty string and null.
            if (resultSignTime != null)
            {
                retObx.AddField((int)HL7Obx.Fields.ReviewDateTime, resultSignTime.Value);
            }

            if (!string.IsNullOrEmpty(resultSignOperaror))
            {
                // The operator goes in the third component of the observer field; the first two
                // stay empty.
                retObx.AddField((int)HL7Obx.Fields.ResponsibleObserver, string.Empty, string.Empty, resultSignOperaror);
            }

            return retObx;
        }

        /// <summary>
        /// Parse values from Pid segment.
        /// </summary>
        /// <param name="pid">Pid segment.</param>
        /// <param name="patientInfo">patient information.</param>
        private static void ParsePid(HL7Pid pid, PatientInfo patientInfo)
        {
            // A missing segment or target leaves patientInfo untouched. Otherwise every field
            // below is overwritten, with an empty string or null where the segment lacks a value.
            if (null == pid || null == patientInfo)
            {
                return;
            }

            string[] patientIDs = null;
            string[] patientNames = null;
            string[] sexes = null;
            DateTime birth = DateTime.MinValue;
            bool patientIDsRes = false;
            bool patientNamesRes = false;
            bool birthDateRes = false;
            bool sexesRes = false;

            // Each TryGetField result is combined with null and length checks below, so an absent
            // field and an empty component list fall back the same way.
            patientIDsRes = pid.TryGetField((int)HL7Pid.Fields.PatientID, out patientIDs);
            patientNamesRes = pid.TryGetField((int)HL7Pid.Fields.PatientName, out patientNames);
            birthDateRes = pid.TryGetField((int)HL7Pid.Fields.BirthDate, out birth);
            sexesRes = pid.TryGetField((int)HL7Pid.Fields.Sex, out sexes);

            // Only the first component of the patient-ID field is used. Extra components, such as
            // the identifier type, are ignored.
            patientInfo.PatientID = patientIDsRes && null != patientIDs && patientIDs.Length > 0 ? patientIDs[0] : string.Empty;
            // Name components map by position: index 0 goes to PatientLastName and index 1 to
            // PatientName. A name with one component leaves PatientName empty.
            patientInfo.PatientLastName = patientNamesRes && null != patientNames && patientNames.Length > 0 ? patientNames[0] : string.Empty;
            patientInfo.PatientName = patientNamesRes && null != patientNames && patientNames.Length > 1 ? patientNames[1] : string.Empty;
            // A birth date that cannot be read becomes null, not DateTime.MinValue.
            patientInfo.Birthday = birthDateRes ? (DateTime?)birth : null;
            patientInfo.Gender = sexesRes && null != sexes && sexes.Length > 0 ? sexes[0] : string.Empty;
        }

        /// <summary>
        /// Parse values from Pid segment from PI machine.
        /// </summary>
        /// <param name="pid">Pid segment.</param>
        /// <param name="result">quality control result.</param>
        private static void ParseQCPid(HL7Pid pid, QualityInfo result)
        {
            // A missing segment or result leaves the QC info unchanged, the same pattern ParsePid
            // uses.
            if (null == pid || null == result)
            {
                return;
            }

            string[] lotNos = null;
            DateTime date = DateTime.MinValue;
            bool lotNosRes = false;
            bool birthDateRes = false;
            lotNosRes = pid.TryGetField((int)HL7Pid.Fields.PatientID, out lotNos);
            birthDateRes = pid.TryGetField((int)HL7Pid.Fields.BirthDate, out date);
            // The lot number is the first component of the patient-ID field, as EncodePid writes
            // it for QC.
            result.LotNo = lotNosRes && null != lotNos && lotNos.Length > 0 ? lotNos[0] : string.Empty;
            result.ValidDateTime = birthDateRes ? (DateTime?)date : null;
        }

        /// <summary>
        /// Parse values from Pv1 segment.
        /// </summary>
        /// <param name="pv1">Pv1 segment.</param>
        /// <param name="patientInfo">patient information.</param>
        private static void ParsePv1(HL7PV1 pv1, PatientInfo patientInfo)
        {
            // A missing segment or target leaves patientInfo unchanged.
            if (null == pv1 || null == patientInfo)
            {
                return;
            }

            string[] patientTypes = null;
            string[] departments = null;
            string[] chargeTypes = null;
            bool patientTypesRes = false;
            bool departmentRes = false;
            bool chargeTypeRes = false;
            patientTypesRes = pv1.TryGetField((int)HL7PV1.Fields.PatientType, out patientTypes);
            departmentRes = pv1.TryGetField((int)HL7PV1.Fields.AssignedPatientLocation, out departments);
            chargeTypeRes = pv1.TryGetField((int)HL7PV1.Fields.ChargeType, out chargeTypes);

            // Patient type comes from the first component of the patient-type field, or is empty
            // when the field is absent.
            patientInfo.PatientType = patientTypesRes && null != patientTypes && patientTypes.Length > 0 ? patientTypes[0] : string.Empty;
            // Example: PV1-3 components { "ICU", "", "12" } give Department "ICU" and BedNo "12".
            // With only two components, BedNo stays empty.
            patientInfo.Department = departmentRes && null != departments && departments.Length > 0 ? departments[0] : string.Empty;
            patientInfo.BedNo = departmentRes && null != departments && departments.Length > 2 ? departments[2] : string.Empty;
            patientInfo.ChargeType = chargeTypeRes && null != chargeTypes && chargeTypes.Length > 0 ? chargeTypes[0] : string.Empty;
        }

        /// <summary>
        /// Parse values from Orc segment.
        /// </summary>
        /// <param name="orc">Orc segment.</param>
        /// <param name="sampleIDIndice">indices where is sample id.</param>
        /// <param name="sampleID">sample id.</param>
        /// <param name="projectType">project type of sample.</param>
        private static void ParseOrc(HL7Orc orc, IList<int> sampleIDIndice, out string sampleID, out ItemType projectType)
        {
            // A null ORC throws, unlike the other Parse methods, which return quietly. Both
            // callers check for null before calling.
            if (null == orc)
            {
                throw new ArgumentNullException("orc");
            }

            // Out parameters get their fallbacks first: an empty sample ID and Blood. An index
            // list that yields nothing still leaves defined results.
            sampleID = string.Empty;
            projectType = ItemType.Blood;

            bool sampleIDsRes = false;
            string[] sampleIDComponents = null;
            // Tries the indices in order and stops at the first non-empty first component. With {
            // 2, 3 }, an empty ORC-2 falls through to ORC-3. If all are empty, sampleID ends
            // empty.
            foreach (int index in sampleIDIndice)
            {
                sampleIDsRes = orc.TryGetField(index, out sampleIDComponents);
                sampleID = sampleIDsRes && null != sampleIDComponents && sampleIDComponents.Length > 0 ? sampleIDComponents[0] : string.Empty;
                if (!string.IsNullOrEmpty(sampleID))
                {
                    break;
                }
            }

            // Reuses sampleIDComponents as the buffer for the project-type field. The first
            // component maps back through projectTypeConsts, with Blood passed as the fallback for
            // unmapped text.
            bool projectTypesRes = orc.TryGetField((int)HL7Orc.Fields.ProjectType, out sampleIDComponents);
            projectType = projectTypesRes && null != sampleIDComponents && sampleIDComponents.Length > 0 ? TryGetKey(projectTypeConsts, sampleIDComponents[0], ItemType.Blood) : ItemType.Blood;
        }

        /// <summary>
        /// Parse values from Obr segment.
        /// </summary>
        /// <param name="obr">Obr segment.</param>
        /// <param name="sampleIDIndex">the index of sampleId of Obr segment</param>
        /// <param name="analyzeInfo">analyze information.</param>
        /// <param name="sampleInfo">sample information.</param>
        /// <param name="patientInfo">patient information.</param>
        private static void ParseObr(HL7Obr obr, int sampleIDIndex, AnalyseInfo analyzeInfo, SampleInfo sampleInfo, PatientInfo patientInfo)
        {
            // Returns without change if any argument is null. Callers pass FirstOrDefault results,
            // so a message without OBR keeps the defaults.
            if (null == obr || null == analyzeInfo || null == sampleInfo || null == patientInfo)
            {
                return;
            }

            string[] sampleIDs = null;
            DateTime sampleDate = DateTime.MinValue;
            DateTime testDate = DateTime.MinValue;
            string[] submiters = null;
            string[] diagnosises = null;
            string[] emergencyStates = null;
            DateTime submitDate = DateTime.MinValue;
            string[] operators = null;
            bool sampleIDsRes = false;
            bool sampleDateRes = false;
            bool testDateRes = false;
            bool submitersRes = false;
            bool diagnosisesRes = false;
            bool submitDateRes = false;
            bool operatorRes = false;
            bool emergencyStateRes = false;

            // The sample-ID field index comes from the caller: 2 for responses and 3 for results.
            // EncodeObr uses the same indices.
            sampleIDsRes = obr.TryGetField(sampleIDIndex, out sampleIDs);
            emergencyStateRes = obr.TryGetField((int)HL7Obr.Fields.Priority, out emergencyStates);
            sampleDateRes = obr.TryGetField((int)HL7Obr.Fields.SampleTime, out sampleDate);
            // The analysis time is read from the CollectVolume field, the same field EncodeObr
            // writes AnalyseTime into.
            testDateRes = obr.TryGetField((int)HL7Obr.Fields.CollectVolume, out testDate);
            submitersRes = obr.TryGetField((int)HL7Obr.Fields.Submiter, out submiters);
            diagnosisesRes = obr.TryGetField((int)HL7Obr.Fields.Diagnosis, out diagnosises);
            submitDateRes = obr.TryGetField((int)HL7Obr.Fields.SubmissionTime, out submitDate);
            // The tester is read from the Assist field, where EncodeObr writes analyzeInfo.Tester.
            operatorRes = obr.TryGetField((int)HL7Obr.Fields.Assist, out operators);

            sampleInfo.SampleID = sampleIDsRes && null != sampleIDs && sampleIDs.Length > 0 ? sampleIDs[0] : string.Empty;
            // Each date field that cannot be read becomes null. Its target property keeps no stale
            // value, because it is always assigned here.
            sampleInfo.SampleTime = sampleDateRes ? (DateTime?)sampleDate : null;
            analyzeInfo.AnalyseTime = testDateRes ? (DateTime?)testDate : null;
            analyzeInfo.Tester = operatorRes && null != operators && operators.Length > 0 ? operators[0] : string.Empty;
            sampleInfo.SubmissionTime = submitDateRes ? (DateTime?)submitDate : null;
            sampleInfo.Submiter = submitersRes && null != submiters && submiters.Length > 0 ? submiters[0] : string.Empty;
            // An absent priority becomes an empty string before ToInternalEmergencyState maps it
            // to the internal emergency state.
            string emergencyState = emergencyStateRes && null != emergencyStates && emergencyStates.Length > 0 ? emergencyStates[0] : "";
            sampleInfo.EmergencyState = ToInternalEmergencyState(emergencyState);
            // The diagnosis is stored on patientInfo, not sampleInfo, matching EncodeObr, which
            // reads patientInfo.Diagnosis.
            patientInfo.Diagnosis = diagnosisesRes && null != diagnosises && diagnosises.Length > 0 ? diagnosises[0] : string.Empty;
        }

        /// <summary>
        /// Parse values from Obr segment.
        /// </summary>
        /// <param name="obr">Obr segment.</param>
        /// <param name="result">result of quality control.</param>
        private static void ParseQCObr(HL7Obr obr, LisQCResult result)
        {
            // A missing OBR or result leaves the QC result unchanged.
            if (null == obr || null == result)
            {
                return;
            }

            string[] qcFileNos = null;
            DateTime testDate = DateTime.MinValue;
            string[] operators = null;
            string[] qcTypes = null;
            bool qcFileNosRes = false;
            bool testDateRes = false;
            bool operatorRes = false;
            bool qcTypesRes = false;

            // The QC file number is read from OrderNumber, where the QC EncodeObr writes
            // QualityInfo.FileNo.
            qcFileNosRes = obr.TryGetField((int)HL7Obr.Fields.OrderNumber, out qcFileNos);
            // The QC type is read from the first component of UniversalServiceID.
            qcTypesRes = obr.TryGetField((int)HL7Obr.Fields.UniversalServiceID, out qcTypes);
            testDateRes = obr.TryGetField((int)HL7Obr.Fields.CollectVolume, out testDate);
            operatorRes = obr.TryGetField((int)HL7Obr.Fields.Assist, out operators);

            result.QualityInfo.FileNo = qcFileNosRes && null != qcFileNos && qcFileNos.Length > 0 ? qcFileNos[0] : string.Empty;
            // Text without a mapping in qcTypeConsts falls back to LJ. ToObjectAnalyzerQCResult
            // parses OBX segments only for LJ.
            result.QualityInfo.QCType = qcTypesRes && null != qcTypes && qcTypes.Length > 0 ? TryGetKey(qcTypeConsts, qcTypes[0], QCType.LJ) : QCType.LJ;
            // Test time uses the same CollectVolume field that the QC EncodeObr fills from
            // ResultInfo.TestTime.
            result.ResultInfo.TestTime = testDateRes ? (DateTime?)testDate : null;
            result.ResultInfo.Tester = operatorRes && null != operators && operators.Length > 0 ? operators[0] : string.Empty;
        }

        /// <summary>
        /// Read common attributes from obx segment.
        /// </summary>
        /// <param name="analyzeInfo">analyzeInfo.</param>
        /// <param name="sampleInfo">sampleInfo.</param>
        /// <param name="patientInfo">patientInfo.</param>
        /// <param name="id">id.</param>
        /// <param name="value">value.</param>
        /// <param name="unit">unit.</param>
        /// <returns>true if sucess, false if error occured.</returns>
        private static bool ReadCommonAttributeOBX(AnalyseInfo analyzeInfo, SampleInfo sampleInfo, PatientInfo patientInfo, string id, string value, string unit)
        {
            // Returns true for every id it recognizes, even report time, which stores nothing. The
            // caller's chain of readers stops at the first true. Unknown ids return false so later
            // readers can try them.
            switch (id)
            {
                // Report time is claimed here but not stored. This keeps it from reaching the
                // parameter, alert and graph readers.
                case AttributeReportTime:
                    break;

                case AttributeAge:
                    double age = 0;
                    // Parsed with NumberStyles.Any and the current culture. Under a culture that
                    // uses '.', "3.5" gives 3.5. Text that cannot be parsed sets Age to null
                    // instead of failing.
                    patientInfo.Age = double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out age) ? (double?)age : null;
                    // The age unit is mapped back from OBX-6 through ageUnitConsts, with Year as
                    // the fallback. An empty or unmapped unit therefore reads as years.
                    patientInfo.AgeType = TryGetKey(ageUnitConsts, unit, AgeType.Year);
                    break;

                case AttributePatientArea:
                    patientInfo.PatientArea = value;
                    break;

                case AttributeSampleType:
                    sampleInfo.SpecimenType = value;
                    break;

                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Read parameter from obx segment.
        /// </summary>
        /// <param name="logger">LogWrite.</param>
        /// <param name="parameters">ParamObjects.</param>
        /// <param name="id">ParamObject id.</param>
        /// <param name="value">ParamObject value.</param>
        /// <param name="unit">ParamObject unit.</param>
        /// <param name="lower">Lower of ParamObject range.</param>
        /// <param name="upper">Upper of ParamObject range.</param>
        /// <param name="flags">flags of ParamObject.</param>
        /// <returns>whether the paramter is excepted</returns>
        private static bool ReadParameterOBX(ILisLogger logger, Parameters parameters, string id, string value, string unit, string lower, string upper, string[] flags)
        {
            // Only ids registered in paramAttributes count as parameters. False lets the caller
            // try the alert and graph readers next.
            if (!paramAttributes.ContainsKey(id))
            {
                return false;
            }

            // paramAttributes maps the protocol id to the internal parameter name used on
            // ParamObject.
            string paramName = paramAttributes[id].ParamName;
            ParamObject paramObj = new ParamObject();
            paramObj.Name = paramName.ToString();
            // One converted result fills Result, OrgResult and RefResult, so a decoded parameter
            // starts with all three views equal.
            object result = ToParamResult(value);
            paramObj.Result = result;
            paramObj.OrgResult = result;
            paramObj.RefResult = result;
            // Flags are converted once from the merged abnormal and user flags, then stored in the
            // current, original and reference flag slots.
            ParamFlag flag = ToParamFlag(flags);
            paramObj.Flag = flag;
            paramObj.OrgFlag = flag;
            paramObj.RefFlag = flag;
            // The range strings come from GetsRanges. One side of an open range such as "<9.5" is
            // an empty string, and ToParamRange converts it.
            paramObj.High = ToParamRange(upper);
            paramObj.Low = ToParamRange(lower);
            // The unit passes through ToInternalUnit. For example, "10*9/L" is stored as "10^9/L".
            paramObj.Unit = ToInternalUnit(unit);
            AddParameter(logger, parameters, paramObj);
            return true;
        }

        /// <summary>
        /// Check the code element is consitent with the id and the sys
        /// </summary>
        /// <param name="code">OBX-3</param>
        /// <param name="id">InternalFlagMsg to be compaired</param>
        /// <param name="sys">the sys of OBX-3</param>
        /// <returns>whether they are consitent</returns>
        private static bool IsEncodeMatch(LisCodeElement code, string id, string sys)
        {
            // Any null input counts as no match. A missing code element in encodeSys can therefore
            // never claim an OBX.
            if (null == code || null == id || null == sys)
            {
                return false;
            }

            // The code id and the coding system must both be equal as strings. The display name in
            // component 1 plays no part in matching.
            return code.CodeId == id && code.CodeSystem == sys;
        }

        /// <summary>
        /// Encode a Code Element to components
        /// </summary>
        /// <param name="element">element to encode</param>
        /// <returns>components of the element</returns>
        private static string[] EncodeElementToComponents(LisCodeElement element)
        {
            // A null element throws. EncodeOBX checks for null first, so this only fires for
            // direct callers such as EncodeObr.
            if (null == element)
            {
                throw new ArgumentNullException("element");
            }

            // Component order is id, name, system. ParseOBX relies on it, reading the id at index
            // 0 and the system at index 2.
            return new string[] { element.CodeId, element.CodeName, element.CodeSystem };
        }

        /// <summary>
        /// Parse values from range string.
        /// </summary>
        /// <param name="range">range string.</param>
        /// <param name="lower">lower value.</param>
        /// <param name="upper">upper value.</param>
        private static void GetsRanges(string range, out string lower, out string upper)
        {
            // A null range throws. ParseOBX only calls this with the first component of a field it
            // has read.
            if (null == range)
            {
                throw new ArgumentNullException("range");
            }

            // Both outputs start empty, so text with no separator yields two empty bounds.
            lower = string.Empty;
            upper = string.Empty;
            // A dash takes priority: "3.5-9.5" gives lower "3.5" and upper "9.5". This is the
            // inverse of the two-sided form GenerateRange writes.
            int indexRange = range.IndexOf('-');
            if (indexRange >= 0)
            {
                lower = range.Substring(0, indexRange);
                upper = range.Substring(indexRange + 1, range.Length - indexRange - 1);
                return;
            }

            // A '<' gives only an upper bound: "<9.5" yields lower "" and upper "9.5".
            indexRange = range.IndexOf('<');
            if (indexRange >= 0)
            {
                lower = string.Empty;
                upper = range.Substring(indexRange + 1, range.Length - indexRange - 1);
            }

            // A '>' gives only a lower bound: ">3.5" yields lower "3.5" and upper "". This check
            // runs after the '<' check, so when both signs appear, this branch sets lower and
            // clears upper.
            indexRange = range.IndexOf('>');
            if (indexRange >= 0)
            {
                lower = range.Substring(indexRange + 1, range.Length - indexRange - 1);
                upper = string.Empty;
            }
        }

        /// <summary>
        /// Generate flags string from ParamObject.
        /// </summary>
        /// <param name="unitInfo">the unit converting information</param>
        /// <param name="para">ParamObject to generate flags.</param>
        /// <returns>flags string array.</returns>
        private static string[] GenerateFlags(UnitConvertInfo unitInfo, ParamObject para)
        {
            // A null parameter throws. Both result encoders pass items from a Parameters
            // collection.
            if (null == para)
            {
                throw new ArgumentNullException("para");
            }

            List<string> flags = new List<string>();
            // The high/low flag is added only when GetParamHighLowFlag returns text.
            string highLowFlag = GetParamHighLowFlag(para);
            if (!string.IsNullOrEmpty(highLowFlag))
            {
                flags.Add(highLowFlag);
            }

            // The doubt flag is always added, even when empty. EncodeOBX drops empty entries
            // before joining, so an empty doubt flag never reaches OBX-8.
            flags.Add(GetParamDoubtFlag(para));
            return flags.ToArray();
        }

        /// <summary>
        /// To generate segment string.
        /// </summary>
        /// <param name="lower">low value.</param>
        /// <param name="upper">upper value.</param>
        /// <returns>range string.</returns>
        internal static string GenerateRange(string lower, string upper)
        {
            // Examples: ("3.5", "9.5") gives "3.5-9.5", ("3.5", "") gives ">3.5", ("", "9.5")
            // gives "<9.5", and two empty values give "". GetsRanges splits each form back into
            // the same bounds.
            bool isLowerEmpty = string.IsNullOrEmpty(lower);
            bool isUpperEmpty = string.IsNullOrEmpty(upper);
            // Both bounds empty ends here with no range text, so EncodeOBX writes an empty OBX-7.
            if (isLowerEmpty)
            {
                if (isUpperEmpty)
                {
                    return string.Empty;
                }
            }

            if (!isLowerEmpty && !isUpperEmpty)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0}-{1}", lower, upper);
            }
            
            // Only the lower bound remains, so the range opens upward. Reaching the final return
            // means only the upper bound is set.
            if (!isLowerEmpty)
            {
                return string.Format(CultureInfo.CurrentCulture, ">{0}", lower);
            }

            return string.Format(CultureInfo.CurrentCulture, "<{0}", upper);
        }

        /// <summary>
        /// Convert the unit of protocol to internal unit.
        /// </summary>
        /// <param name="unit">unit from MSG</param>
        /// <returns>internal format of unit</returns>
        private static string ToInternalUnit(string unit)
        {
            // Matches units containing "10*", optional digits and "/". For example, "10*9/L"
            // becomes "10^9/L". Replace swaps every '*' in the string, not just the first. Units
            // without the pattern pass through unchanged, and a null unit throws from
            // Regex.IsMatch.
            if (Regex.IsMatch(unit, "10\\*[\\d]*/"))
            {
                return unit.Replace('*', '^');
            }

            return unit;
        }

        /// <summary>
        /// Add NTE segment to segments to send.
        /// </summary>
        /// <param name="msg">LisMessage that will send.</param>
        /// <param name="segments">segments to send.</param>
        /// <param name="setID">the order number of segment in msg according to msg fomat</param>
        /// <param name="comment">NTE-content.</param>
        private static void AddNTESegment(LisMessage msg, List<ILisMsgSegment> segments, ref int setID, string comment)
        {
            // An empty comment adds no NTE and leaves setID unchanged, so NTE set IDs stay
            // contiguous.
            if (string.IsNullOrEmpty(comment))
            {
                return;
            }

            HL7NTE nte = EncodeNTE(msg, setID, comment);
            if (null == nte)
            {
                return;
            }

            // The segment is appended before the counter moves, so it carries the setID value it
            // was built with.
            segments.Add(nte);
            // The counter advances only after a segment is actually added. The caller's next NTE
            // then gets the next number.
            setID++;
        }

        /// <summary>
        /// According to configuration to decide adding or remove certain segment into segment list to send.
        /// </summary>
        /// <param name="msg">LisMessage that will send.</param>
        /// <param name="segments">segments to send.</param>
        /// <param name="setID">the order number of segment in msg according to msg fomat</param>
        /// <param name="datatype">OBX-2</param>
        /// <param name="code">OBX-3</param>
        /// <param name="value">OBX-5</param>
        /// <param name="unit">OBX-6</param>
        /// <param name="range">OBX-7</param>
        /// <param name="flags">OBX-8</param>
        /// <param name="userflags">OBX-13</param>
        /// <param name="resultSignOperaror">OBX-16.1</param>
        /// <param name="resultSignTime">OBX-14</param>
        private static void AddOBXSegmentIncludingEmptyValue(LisMessage msg, List<ILisMsgSegment> segments, ref int setID, string datatype, LisCodeElement code, string[] value, string unit, string range, string[] flags, string[] userflags, string resultSignOperaror, DateTime? resultSignTime)
        {
            // Unlike AddOBXSegment, this does not require a non-empty value. A confirmation OBX
            // whose value array is empty is still written, carrying its identifier, signer and
            // time.
            HL7Obx obx = EncodeOBX(msg, setID, datatype, code, value, unit, range, flags, userflags, resultSignOperaror, resultSignTime);
            if (null == obx)
            {
                return;
            }

            segments.Add(obx);
            // The counter moves only when EncodeOBX produced a segment, which happens whenever
            // code is non-null.
            setID++;
        }

        /// <summary>
        /// According to configuration to decide adding or remove certain segment into segment list to send.
        /// </summary>
        /// <param name="msg">LisMessage that will send.</param>
        /// <param name="segments">segments to send.</param>
        /// <param name="setID">the order number of segment in msg according to msg fomat</param>
        /// <param name="datatype">OBX-2</param>
        /// <param name="code">OBX-3</param>
        /// <param name="value">OBX-5</param>
        /// <param name="unit">OBX-6</param>
        /// <param name="range">OBX-7</param>
        /// <param name="flags">OBX-8</param>
        /// <param name="userflags">OBX-13</param>
        /// <param name="resultSignOperaror">OBX-16.1</param>
        /// <param name="resultSignTime">OBX-14</param>
        private static void AddOBXSegment(LisMessage msg, List<ILisMsgSegment> segments, ref int setID, string datatype, LisCodeElement code, string[] value, string unit, string range, string[] flags, string[] userflags, string resultSignOperaror, DateTime? resultSignTime)
        {
            // An OBX is sent only when value holds at least one non-empty string. A null array, an
            // empty array, or { "" } skips the item and uses no set ID. This is why callers can
            // pass optional attributes without checking them.
            bool valueHasValidData = false;
            if (null != value)
            {
                foreach (string v in value)
                {
                    if (!string.IsNullOrEmpty(v))
                    {
                        valueHasValidData = true;
                        break;
                    }
                }
            }

            if (!valueHasValidData)
            {
                return;
            }

            // Reached only with real data. A null code still skips the item inside EncodeOBX.
            HL7Obx obx = EncodeOBX(msg, setID, datatype, code, value, unit, range, flags, userflags, resultSignOperaror, resultSignTime);
            if (null == obx)
            {
                return;
            }

            segments.Add(obx);
            // Set IDs advance per written OBX, so skipped items leave no gaps in the numbering.
            setID++;
        }

        /// <summary>
        /// Setup Custom Flags From ParamObject.
        /// </summary>
        /// <param name="para">ParamObject to generate flags.</param>
        /// <returns>CustomFlags for ParamObject.</returns>
        private string[] GenerateCustomFlags(ParamObject para)
        {
            // A null parameter throws before any flag lookup.
            if (null == para)
            {
                throw new ArgumentNullException("para");
            }

            List<string> tmpCustomFlags = new List<string>();

            // A key qualifies when its attribute is marked IsCustomFlag and at least one of its
            // ProtocolVersions passes IsVersionAbove against this convertor's protocolVersion. The
            // query is evaluated lazily in the loop below.
            IEnumerable<string> customFlagFilter = from k in paramFlagAttributes.Keys
                                                   where paramFlagAttributes[k].IsCustomFlag
                                                         && paramFlagAttributes[k].ProtocolVersions.Any(v => LisProtocolWords.IsVersionAbove(protocolVersion, v))
                                                   select k;
            ParamFlag f;
            
            foreach (var k in customFlagFilter)
            {
                f = paramFlagAttributes[k].Flag;
                // A key is emitted when its flag bit is set in para.Flag. The key text itself
                // becomes an OBX-13 entry, and several keys are later joined with '~'.
                if ((para.Flag & f) != ParamFlag.None)
                {
                    tmpCustomFlags.Add(k);
                }
            }

            return tmpCustomFlags.ToArray();
        }

        /// <summary>
        /// To deliver toMessageFunc.
        /// </summary>
        /// <param name="value">the objcect to be used to generate message</param>
        /// <returns>the encoding function</returns>
        private Func<object, LisMessage, bool> GetsToMessage(object value)
        {
            // The first matching type test wins. A value that matches more than one of these types
            // goes to the earliest branch.
            if (value is AnalyzerResponse)
            {
                return ToMessageAnalyzerResponse;
            }
            else if (value is AnalyzerQuery)
            {
                return ToMessageAnalyzerQuery;
            }
            else if (value is AnalyzerResult)
            {
                return ToMessageAnalyzerResult;
            }
            else if (value is LisQCResult)
            {
                return ToMessageAnalyzerQCResult;
            }

            // The null result makes ToMessage return false and log the value.
            return null;
        }

        /// <summary>
        /// Encode a Query message.
        /// </summary>
        /// <param name="value">object that is to encode.</param>
        /// <param name="msg">LisMessage that is to be recoded as result.</param>
        /// <returns>Return true if encode successfully, otherwise false.</returns>
        private bool ToMessageAnalyzerQuery(object value, LisMessage msg)
        {
            // A value of the wrong type throws with the name value. GetsToMessage only routes
            // AnalyzerQuery here, so this fires only for direct calls.
            AnalyzerQuery query = value as AnalyzerQuery;
            if (null == query)
            {
                throw new ArgumentNullException("value");
            }

            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            HL7Msh msh = null;
            HL7Orc orc = null;
            bool addSegmentsRes = false;
            bool isSuccess = false;

            try
            {
                List<ILisMsgSegment> segments = new List<ILisMsgSegment>();

                // Loads every registered analyzer to find the instrument type for MSH-4 from the
                // query's serial number.
                IAnalyzerRepository repository = (IAnalyzerRepository)RepositoryFactory.GetRepository(typeof(IAnalyzer));
                List<IAnalyzer> analyzers = repository.GetAnalyzers();
                // Analyzers are matched by the serial number of their first IVD, so each analyzer
                // must have at least one. No match leaves InstrumentType.None, and MSH-4 then
                // carries only the facility.
                IAnalyzer instrument = analyzers.FirstOrDefault(p => p.IVDs[0].SerialNo == query.InstrumentSerialNo);
                // Stays None when no analyzer matches, and EncodeMsh then writes only the
                // facility.
                InstrumentType instrumentModle = InstrumentType.None;
                if (instrument != null)
                {
                    instrumentModle = instrument.IVDs[0].InstrumentType;
                }

                // A query uses ORM^O01 with processing ID P.
                msh = EncodeMsh(msg, msg.MsgId, analyzerQueryMsgType, SampleMessageProcessingID, instrumentModle);
                if (null == msh)
                {
                    return false;
                }

                segments.Add(msh);
                // This empty local fills the order-status argument of EncodeOrc. The project-type
                // text mapped from query.ProjectType through projectTypeConsts is the argument
                // before it.
                string projectType = string.Empty;
                // ORC-1 is RF and the sample ID goes in ORC-3. The order parameters from
                // GetLisOrderParameters add rack, tube, serial number and reason code when not
                // null.
                orc = EncodeOrc(msg, "RF", 3, query.SampleID, IsSupportProjectType(), TryGetValue(projectTypeConsts, query.ProjectType, string.Empty), projectType, GetLisOrderParameters(query));
                if (null == orc)
                {
                    return false;
                }

                segments.Add(orc);
                // All segments go to msg in one TryAddSegments call after they have been built.
                addSegmentsRes = TryAddSegments(msg, segments);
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
                        Logger,
                        "HL7LisObjectConvertor.ToMessageAnalyzerQuery:fail, value is {0}, msg is {1}, msh is {2}, orc is {3}, addSegmentsRes is {4}, isSuccess is {5}.",
                        value,
                        msg,
                        msh,
                        orc,
                        addSegmentsRes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Encode a Reponse message.
        /// </summary>
        /// <param name="value">object that is to encode.</param>
        /// <param name="msg">LisMessage that is to be recoded as result.</param>
        /// <returns>Return true if encode successfully, otherwise false.</returns>
        private bool ToMessageAnalyzerResponse(object value, LisMessage msg)
        {
            // As in the other encoders, the wrong type throws ArgumentNullException naming value.
            AnalyzerResponse response = value as AnalyzerResponse;
            if (null == response)
            {
                throw new ArgumentNullException("value");
            }

            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            HL7Msh msh = null;
            HL7Pid pid = null;
            HL7PV1 pv1 = null;
            HL7Orc orc = null;
            HL7Obr obr = null;
            bool isSuccess = false;
            bool addSegmentRes = false;
            try
            {
                int ackCtrlID = response.AckCtrlID;
                bool isOk = response.IsOk;
                bool isSkip = response.IsSkip;
                List<ILisMsgSegment> segments = new List<ILisMsgSegment>();
                // A response uses ORR^O02 with processing ID P. The instrument type comes from the
                // response's own AnalyzeInfo.
                msh = EncodeMsh(msg, msg.MsgId, analyzerResponseMsgType, SampleMessageProcessingID, response.AnalyzeInfo.InstrumentType);
                if (null == msh)
                {
                    return false;
                }

                segments.Add(msh);
                HL7MsgAck msa = new HL7MsgAck(msg);
                // AS when the request is accepted but skipped, AA when accepted, AE when rejected.
                // ToObjectAnalyzerResponse maps AA and AS back to IsOk true and every other code
                // to false.
                msa.AckCode = isOk ? (isSkip ? AckCodeAS : AckCodeAA) : AckCodeAE;
                // MSA-2 carries the control ID of the message being answered, not this message's
                // own ID.
                msa.MsgId = ackCtrlID;
                segments.Add(msa);
                // A rejection carries only MSH and MSA; no patient, order or OBX data follows.
                if (!isOk)
                {
                    addSegmentRes = TryAddSegments(msg, segments);
                    isSuccess = addSegmentRes;
                    return isSuccess;
                }

                PatientInfo patientInfo = response.PatientInfo;
                // PID and PV1 each use set ID 1, the only segment of their kind in this message.
                pid = EncodePid(msg, OneIndex, patientInfo);
                if (null == pid)
                {
                    return false;
                }

                segments.Add(pid);
                pv1 = EncodePv1(msg, OneIndex, patientInfo);
                if (null == pv1)
                {
                    return false;
                }

                segments.Add(pv1);
                SampleInfo sampleInfo = response.SampleInfo;
                ReportObservationInfo observationInfo = response.ObservationInfo;
                AnalyseInfo analyzeInfo = response.AnalyzeInfo;
                string analyzeMode = analyzeInfo.AnalyseMode;
                string testFlag = string.Empty;
                // ORC-1 is AF with the sample ID in ORC-2. Order status is empty and order
                // parameters are null, so no rack, tube or reason fields are added.
                orc = EncodeOrc(msg, "AF", 2, sampleInfo.SampleID, IsSupportProjectType(), TryGetValue(projectTypeConsts, sampleInfo.ItemType, string.Empty), testFlag, null);
                if (null == orc)
                {
                    return false;
                }

                segments.Add(orc);
                // The sample ID goes in OBR field 2. A new empty ReportAuditInfo is passed, so no
                // audit time is written and the auditor field holds whatever the empty object has.
                // The null expandInfo leaves the validation flag out.
                obr = EncodeObr(msg, 2, OneIndex, ServiceAttributeCount, analyzeInfo, sampleInfo, patientInfo, new ReportAuditInfo(), null);
                if (null == obr)
                {
                    return false;
                }

                segments.Add(obr);
                // OBX set IDs for this message start at 1 and advance only for OBX segments that
                // are actually written.
                int itemSetID = OneIndex;
                string[] emptyValue = new string[] { };
                string emptyUnit = string.Empty;
                DateTime? emptyDate = null;
                // Each mode OBX is written only when its value has a protocol text in the matching
                // map. An unmapped mode is left out entirely.
                if (sampleModeConsts.ContainsKey(analyzeInfo.SampleMode))
                {
                    AddOBXSegment(msg, segments, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributeTakeMode], new string[] { sampleModeConsts[analyzeInfo.SampleMode] }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                if (bloodModeConsts.ContainsKey(analyzeInfo.BloodMode))
                {
                    AddOBXSegment(msg, segments, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributeBloodMode], new string[] { bloodModeConsts[analyzeInfo.BloodMode] }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                if (analyzeModeConsts.ContainsKey(analyzeMode))
                {
                    AddOBXSegment(msg, segments, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributeAnalyzeMode], new string[] { ToMessageAnalyzeMode(analyzeMode) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                // The response sends the RefGroup text. The result encoder sends RefGroupIndex
                // instead.
                if (!string.IsNullOrEmpty(sampleInfo.RefGroup))
                {
                    AddOBXSegment(msg, segments, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributeRefgroup], new string[] { sampleInfo.RefGroup }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                // Age needs both a value and a mapped unit. For example, Age 3 with an unmapped
                // AgeType sends no age OBX, and OBX-6 carries the unit text when sent.
                if (null != patientInfo.Age && ageUnitConsts.ContainsKey(patientInfo.AgeType))
                {
                    AddOBXSegment(msg, segments, ref itemSetID, DataTypeNM, encodeSys.Attributes[AttributeAge], new string[] { patientInfo.Age.Value.ToString(CultureInfo.CurrentCulture) }, ageUnitConsts[patientInfo.AgeType], string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                // Remark, patient area and specimen type are always attempted, but AddOBXSegment
                // drops each one whose text is empty.
                AddOBXSegment(msg, segments, ref itemSetID, DataTypeST, encodeSys.Attributes[AttributeRemark], new string[] { observationInfo.Remark }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                AddOBXSegment(msg, segments, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributePatientArea], new string[] { patientInfo.PatientArea }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                AddOBXSegment(msg, segments, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributeSampleType], new string[] { sampleInfo.SpecimenType }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                string serialNumber = sampleInfo.SerialNumber;
                // The serial-number OBX depends on the protocol version gate and on a non-empty
                // value.
                if (NeedSendSerialNumber(protocolVersion, serialNumber))
                {
                    AddOBXSegment(msg, segments, ref itemSetID, DataTypeST, encodeSys.Attributes[AttributeSerialNumber], new string[] { serialNumber }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }
                
                // Nothing is added to msg until every segment has been built, in the order they
                // were appended.
                addSegmentRes = TryAddSegments(msg, segments);
                if (!addSegmentRes)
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
                        "HL7LisObjectConvertor.ToMessageAnalyzerResponse:fail, value is {0}, msg is {1}, msh is {2}, pid is {3}, pv1 is {4}, orc is {5}, obr is {6}, addSegmentRes is {7}, isSuccess is {8}.",
                        value,
                        msg,
                        msh,
                        pid,
                        pv1,
                        orc,
                        obr,
                        addSegmentRes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Encode a analyzer result message.
        /// </summary>
        /// <param name="value">object that is to encode.</param>
        /// <param name="msg">LisMessage that is to be recoded as result.</param>
        /// <returns>Return true if encode successfully, otherwise false.</returns>
        private bool ToMessageAnalyzerResult(object value, LisMessage msg)
        {
            // The wrong type throws ArgumentNullException naming value, like the other encoders.
            AnalyzerResult result = value as AnalyzerResult;
            if (null == result)
            {
                throw new ArgumentNullException("value");
            }

            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            HL7Msh msh = null;
            HL7Pid pid = null;
            HL7PV1 pv1 = null;
            HL7Obr obr = null;
            bool isSuccess = false;
            bool addSegmentRes = false;
            
            try
            {
                // Segments are collected in send order: MSH, PID, PV1, OBR, optional NTE, then all
                // OBX groups.
                List<ILisMsgSegment> retList = new List<ILisMsgSegment>();

                AnalyseInfo analyzeInfo = result.AnalyzeInfo;
                SampleInfo sampleInfo = result.SampleInfo;
                ReportObservationInfo observationInfo = result.ObservationInfo;
                SampleExpandInfo expandInfo = result.SampleExpandInfo;
                PatientInfo patientInfo = result.PatientInfo;
                ReportAuditInfo auditInfo = result.AuditInfo;
                Parameters parameters = result.TestParameters;
                AnalyzerResultFormattingParam analyzerResultFormattingParam = result.FormattingParam;
                string analyzeMode = analyzeInfo.AnalyseMode;
                // A sample result uses ORU^R01 with processing ID P. GetsToObject uses that pair
                // to route it back to ToObjectAnalyzerResult.
                msh = EncodeMsh(msg, msg.MsgId, analyzerResultMsgType, SampleMessageProcessingID, result.AnalyzeInfo.InstrumentType);
                if (null == msh)
                {
                    return false;
                }

                retList.Add(msh);
                pid = EncodePid(msg, OneIndex, patientInfo);
                if (null == pid)
                {
                    return false;
                }

                retList.Add(pid);
                pv1 = EncodePv1(msg, OneIndex, patientInfo);
                if (null == pv1)
                {
                    return false;
                }

                retList.Add(pv1);
                // The sample ID goes in OBR field 3, matching the index 3 that
                // ToObjectAnalyzerResult passes to ParseObr. expandInfo may be null here.
                obr = EncodeObr(msg, 3, OneIndex, ServiceAttributeCount, analyzeInfo, sampleInfo, patientInfo, auditInfo, expandInfo);
                if (null == obr)
                {
                    return false;
                }

                retList.Add(obr);
                // NTE and OBX set IDs are separate counters, both starting at 1. nteSetID is
                // passed on to the scanning code later, so its remarks continue the NTE numbering.
                int nteSetID = OneIndex;
                if (null != expandInfo && null != expandInfo.ThirdPartyScanningCommInfo)
                {
                    // The scanning remarks are joined into one comment. If the text is non-empty
                    // it becomes NTE 1, and any later scanning NTEs follow from 2.
                    AddNTESegment(msg, retList, ref nteSetID, JoinProtocolScanningRemarks(expandInfo.ThirdPartyScanningCommInfo));
                }

                int itemSetID = OneIndex;
                string[] emptyValue = new string[] { };
                string emptyUnit = string.Empty;
                DateTime? emptyDate = null;

                // The order of the calls below fixes the OBX set IDs. An item whose value is
                // empty, such as an unmapped mode falling back to "", is skipped and takes no
                // number.
                AddOBXSegment(msg, retList, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributeTakeMode], new string[] { TryGetValue(sampleModeConsts, analyzeInfo.SampleMode, string.Empty) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                AddOBXSegment(msg, retList, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributeBloodMode], new string[] { TryGetValue(bloodModeConsts, analyzeInfo.BloodMode, string.Empty) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                AddOBXSegment(msg, retList, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributeAnalyzeMode], new string[] { ToMessageAnalyzeMode(analyzeMode) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                // Sends the reference group as the text of RefGroupIndex.
                AddOBXSegment(msg, retList, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributeRefgroup], new string[] { sampleInfo.RefGroupIndex.ToString() }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                // The age value is empty when Age has no value, which drops the OBX. The unit
                // comes from ageUnitConsts, or is empty when unmapped.
                AddOBXSegment(msg, retList, ref itemSetID, DataTypeNM, encodeSys.Attributes[AttributeAge], new string[] { !patientInfo.Age.HasValue ? string.Empty : patientInfo.Age.Value.ToString(CultureInfo.CurrentCulture) }, TryGetValue(ageUnitConsts, patientInfo.AgeType, string.Empty), string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                AddOBXSegment(msg, retList, ref itemSetID, DataTypeST, encodeSys.Attributes[AttributeRemark], new string[] { observationInfo.Remark }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                // The recheck flag T is sent only when expandInfo asks to transmit recheck results
                // and the sample is marked as suggested for recheck.
                if (null != expandInfo && expandInfo.IsTransmitRecheckResult && sampleInfo.IsSuggestRecheck)
                {
                    AddOBXSegment(msg, retList, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributeRecheckFlag], new string[] { "T" }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                // Project type is sent as an OBX only when supported. Its text comes from
                // projectTypeConsts, with an empty fallback that drops the item.
                if (IsSupportProjectType())
                {
                    AddOBXSegment(msg, retList, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributeProjectType], new string[] { TryGetValue(projectTypeConsts, sampleInfo.ItemType, string.Empty) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                AddOBXSegment(msg, retList, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributeSampleType], new string[] { sampleInfo.SpecimenType }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                AddOBXSegment(msg, retList, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributePatientArea], new string[] { patientInfo.PatientArea }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                // Rack and tube OBX items are written only in Manual sample mode. An empty rack
                // string or a missing TubeID drops the matching item.
                if (SampleMode.Manual == analyzeInfo.SampleMode)
                {
                    AddOBXSegment(msg, retList, ref itemSetID, DataTypeST, encodeSys.Attributes[AttributeShelfNo], new string[] { analyzeInfo.GetRackString() }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                    AddOBXSegment(msg, retList, ref itemSetID, DataTypeST, encodeSys.Attributes[AttributeTubeNo], new string[] { analyzeInfo.TubeID.HasValue ? analyzeInfo.TubeID.Value.ToString(CultureInfo.CurrentCulture) : string.Empty }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                string instrumentName = analyzeInfo.InstrumentName;
                // The instrument-name OBX passes through the same version and non-empty gate as in
                // the QC encoder.
                if (NeedSendInstrumentName(protocolVersion, instrumentName))
                {
                    AddOBXSegment(msg, retList, ref itemSetID, DataTypeST, encodeSys.Attributes[AttributeInstrumentName], new string[] { instrumentName }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                string instrumentSN = analyzeInfo.InstrumentSerialNo;
                // The instrument serial number is always attempted. An empty value leaves it out.
                AddOBXSegment(msg, retList, ref itemSetID, DataTypeST, encodeSys.Attributes[AttributeInstrumentSN], new string[] { instrumentSN }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                // Species is sent as the text of AnimalTypeIndex, not as the AnimalType used in
                // PV1.
                AddOBXSegment(msg, retList, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributeSpecies], new string[] { patientInfo.AnimalTypeIndex.ToString() }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                string laboratoryName = analyzeInfo.LaboratoryName;
                // The laboratory name uses the ScanningCommentAttributes table instead of
                // Attributes to find its code element.
                AddOBXSegment(msg, retList, ref itemSetID, DataTypeST, encodeSys.ScanningCommentAttributes[AttributeSenderFacility], new string[] { laboratoryName }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);

                if (null != expandInfo && null != expandInfo.ThirdPartyScanningCommInfo)
                {
                    // The WBC count comes from ScanningModeExtraNumber. A null count becomes empty
                    // text, and the OBX is then dropped.
                    int? wbcCount = expandInfo.ThirdPartyScanningCommInfo.ScanningModeExtraNumber;
                    string wbcCountStr = wbcCount == null ? string.Empty : wbcCount.Value.ToString(CultureInfo.CurrentCulture);
                    AddOBXSegment(msg, retList, ref itemSetID, DataTypeST, encodeSys.ScanningCommentAttributes[AttributeWBCCount], new string[] { wbcCountStr }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                // The CRP count-channel OBX is sent only when the channel is not Default. Its text
                // comes from GetCountChannelStr.
                if (result.AnalyzeInfo.CountChannel != CountChannelType.Default)
                {
                    string crpCountChannelStr = GetCountChannelStr(result.AnalyzeInfo.CountChannel);
                    AddOBXSegment(msg, retList, ref itemSetID, DataTypeST, encodeSys.Attributes[AttributeCountChannel], new string[] { crpCountChannelStr }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                // The SAA count channel lives on expandInfo. It needs expandInfo present and a
                // non-Default channel.
                if (null != expandInfo && expandInfo.SAACountChannel != CountChannelType.Default)
                {
                    string saaCountChannelType = GetCountChannelStr(expandInfo.SAACountChannel);
                    AddOBXSegment(msg, retList, ref itemSetID, DataTypeST, encodeSys.Attributes[AttributeSAACountChannel], new string[] { saaCountChannelType }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                if (null != expandInfo)
                {
                    string auditResult = string.Empty;
                    // The route result and LIS test ID are always attempted when expandInfo
                    // exists, and are dropped when empty.
                    AddOBXSegment(msg, retList, ref itemSetID, DataTypeST, encodeSys.Attributes[AttributeAuditResult], new string[] { expandInfo.RouteResult }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                    AddOBXSegment(msg, retList, ref itemSetID, DataTypeST, encodeSys.Attributes[AttributeLisTestID], new string[] { expandInfo.LisTestID }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                    // GetFullAuditMessages fills auditResult and returns whether anything should
                    // be sent. Only then is the audit-messages OBX written.
                    if (GetFullAuditMessages(expandInfo.AutoAuditMessages, out auditResult))
                    {
                        AddOBXSegment(msg, retList, ref itemSetID, DataTypeST, encodeSys.Attributes[AttributeAuditMessages], new string[] { auditResult }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                    }

                    string homoMacroWarn = string.Empty;
                    // Specialist prompt messages follow the same pattern: the OBX is written only
                    // when GetFullMessages returns true.
                    if (GetFullMessages(expandInfo.SpecialistPromptMessages, out homoMacroWarn))
                    {
                        AddOBXSegment(msg, retList, ref itemSetID, DataTypeST, encodeSys.Attributes[AttributeSpecialistMessages], new string[] { homoMacroWarn }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                    }
                }

                // One parameter may map to several code elements. One OBX is written per element,
                // and all of them share the same value, unit, range and flags.
                foreach (ParamObject para in parameters)
                {
                    string paraType = para.Name;
                    IEnumerable<LisCodeElement> codeElements = CheckAndGetParamCodes(paraType);
                    // Picks the unit-conversion entry whose parameter name and unit both match.
                    // Null when none matches; null is passed on as is to the formatting helpers.
                    UnitConvertInfo unitInfo = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(i => i.ParamName == paraType && i.Unit == para.Unit);
                    string paramValue = GetFormattedParamValue(unitInfo, para, analyzerResultFormattingParam);
                    string lower = ParamObject.FormatParamValue(unitInfo, para.Low);
                    string upper = ParamObject.FormatParamValue(unitInfo, para.High);
                    foreach (LisCodeElement ele in codeElements)
                    {
                        // The unit is converted to protocol form, and the range is built by
                        // GenerateRange, so bounds "4.0" and "10.0" give "4.0-10.0". OBX-8 carries
                        // the high/low and doubt flags, and OBX-13 carries the custom flags
                        // enabled for this protocol version.
                        AddOBXSegment(msg, retList, ref itemSetID, DataTypeNM, ele, new string[] { paramValue }, ToProtocolUnit(para.Unit), GenerateRange(lower, upper), GenerateFlags(unitInfo, para), GenerateCustomFlags(para), emptyUnit, emptyDate);
                    }
                }

                if (null != expandInfo)
                {
                    // Custom parameters follow the standard parameters and continue the same
                    // set-ID sequence.
                    AddCustomParamOBXSegment(expandInfo.CustomParameters, msg, retList, ref itemSetID);
                }

                if (null != expandInfo)
                {
                    // Scanning results advance both counters: OBX items continue itemSetID, and
                    // remarks continue nteSetID after the NTE written above.
                    AddThirdPartyScanningParamsCommInfoIsoImpl(expandInfo.ThirdPartyScanningCommInfo, msg, retList, ref itemSetID, ref nteSetID);
                }

                {
                    // Alarm bits are copied into a BitArray and adjusted by CorrectAlerts before
                    // the alerts are walked.
                    BitArray alarms = new BitArray(result.Alarms.GetAlarms());
                    alarms = CorrectAlerts(alarms);
                    IEnumerable<AbnormalAlert> alertValues = Enum.GetValues(typeof(AbnormalAlert)).Cast<AbnormalAlert>();
                    LisProtocolConfig cfg = ConfigProvider.ReadConfig<LisProtocolConfig>();
                    // OBX-2 for alerts comes from the configured LisAlertProtocol text instead of
                    // a fixed data type constant.
                    string alertID = cfg.LisAlertProtocol;
                    foreach (AbnormalAlert alert in alertValues)
                    {
                        LisCodeElement codeElement = CheckAndGetAlertCode(alert);
                        // An alert is written when it has a code element and its bit, at the
                        // enum's integer value, is set. Its value is T, and enum values without a
                        // code are skipped.
                        if (null != codeElement && alarms.Get((int)alert))
                        {
                            AddOBXSegment(msg, retList, ref itemSetID, alertID, codeElement, new string[] { "T" }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                        }
                    }
                }

                GraphData graph = result.GraphData;
                // Histograms are written in the order WBC, RBC, PLT. Each call appends its
                // attribute and payload OBX items and advances itemSetID.
                AddHistogramOBXSegments(
                    graph.GetHistogram(GraphDataType.Wbc),
                    HistType.Wbc,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeHistWbcLeft,
                    attributeHistWbcRight,
                    attributeHistWbcMetaLen,
                    attributeHistWbcTotal,
                    attributeHistWbcData,
                    attributeHistWbcBmpData);

                AddHistogramOBXSegments(
                    graph.GetHistogram(GraphDataType.Rbc),
                    HistType.Rbc,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeHistRbcLeft,
                    attributeHistRbcRight,
                    attributeHistRbcMetaLen,
                    attributeHistRbcTotal,
                    attributeHistRbcData,
                    attributeHistRbcBmpData);

                AddHistogramOBXSegments(
                    graph.GetHistogram(GraphDataType.Plt),
                    HistType.Plt,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeHistPltLeft,
                    attributeHistPltRight,
                    attributeHistPltMetaLen,
                    attributeHistPltTotal,
                    attributeHistPltData,
                    attributeHistPltBmpData);

                // The parameter version and the gray cells are computed once and shared by every
                // scatter bitmap drawn below.
                ParaSeqVer paraVer = GetsParaSeqVer(analyzeInfo);
                CellType[] graycells = GetsGrayCells(graph);

                // Common scatter attributes come before the individual scattergrams and are
                // written only for Binary scatter output.
                AddScatterCommonAttributesOBXSegments(analyzeInfo, graph, msg, retList, ref itemSetID);

                /* DI */
                Scattergram diffScatter = graph.GetScattergram(GraphDataType.Diff);
                // Every scattergram's bitmap goes through AddScatterBmpOBXSegments, which writes
                // nothing unless scatterGraph is an image setting.
                AddScatterBmpOBXSegments(
                    DataName.Diff,
                    paraVer,
                    graycells,
                    diffScatter,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeScatterDiffBmpData);

                // The numeric dimension items and the binary payload for the DIFF scattergram are
                // written after its bitmap.
                AddScatterOBXSegments(
                    diffScatter,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeScatterDiffFscDimension,
                    attributeScatterDiffSscDimension,
                    attributeScatterDiffFlDimension,
                    attributeScatterDiffFsclogDimension,
                    attributeScatterDiffMetaLen,
                    attributeScatterDiffBinData);

                // The multiple-type text comes from scatterMultipleType when the scattergram's
                // Multiple is a key. Otherwise it is empty, and the OBX is dropped.
                AddScatterMultipleTypeOBXSegment(
                    diffScatter,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeScatterDiffMultipleType,
                    null == diffScatter || !scatterMultipleType.Keys.Contains(diffScatter.Multiple) ? string.Empty : scatterMultipleType[diffScatter.Multiple]);

                /* BASO */
                Scattergram basoScatter = graph.GetScattergram(GraphDataType.Baso);
                // The BASO bitmap, then its dimensions and binary data, in the same order as DIFF.
                AddScatterBmpOBXSegments(
                    DataName.Baso,
                    paraVer,
                    graycells,
                    basoScatter,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeScatterBasoBmpData);

                AddScatterOBXSegments(
                    basoScatter,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeScatterBasoFscDimension,
                    attributeScatterBasoSscDimension,
                    attributeScatterBasoFLDimension,
                    attributeScatterBasoFsclogDimension,
                    attributeScatterBasoMetaLen,
                    attributeScatterBasoBinData);

                /* RCS */
                Scattergram rcsScatter = graph.GetScattergram(GraphDataType.Ret);
                // The Ret scattergram feeds both the Ret bitmap and the extended RetExt bitmap.
                // The PltO bitmap between them is drawn from its own scattergram.
                AddScatterBmpOBXSegments(
                    DataName.Ret,
                    paraVer,
                    graycells,
                    rcsScatter,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeScatterRetBmpData);
                AddScatterBmpOBXSegments(
                    DataName.PltO,
                    paraVer,
                    graycells,
                    graph.GetScattergram(GraphDataType.PltO),
                    msg,
                    retList,
                    ref itemSetID,
                    attributeScatterRetPltoBmpData);
                AddScatterBmpOBXSegments(
                    DataName.RetExt,
                    paraVer,
                    graycells,
                    rcsScatter,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeScatterRetRetExtBmpData);
                AddScatterOBXSegments(
                    rcsScatter,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeScatterRetFscDimension,
                    attributeScatterRetSscDimension,
                    attributeScatterRetFLDimension,
                    attributeScatterRetFsclogDimension,
                    attributeScatterRetMetaLen,
                    attributeScatterRetBinData);
                // The extended Ret dimensions and binary data are read again from the Ret
                // scattergram, under their own attribute names.
                AddScatterDimensionOBXSegment(rcsScatter, msg, retList, ref itemSetID, attributeScatterRetExtFscDimension, DimensionType.Fsc);
                AddScatterDimensionOBXSegment(rcsScatter, msg, retList, ref itemSetID, attributeScatterRetExtFLDimension, DimensionType.Fl);
                AddScatterBinaryDataOBXSegments(
                    rcsScatter,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeScatterRetExtMetaLen,
                    attributeScatterRetExtBinData);

                /* PCS */
                Scattergram pcsScatter = graph.GetScattergram(GraphDataType.PltO);
                // PLT-O dimensions use the FsPlto and FlExtPlto dimension types instead of the
                // plain Fsc and Fl types.
                AddScatterDimensionOBXSegment(pcsScatter, msg, retList, ref itemSetID, attributeScatterPLTOFscDimension, DimensionType.FsPlto);
                AddScatterDimensionOBXSegment(pcsScatter, msg, retList, ref itemSetID, attributeScatterPLTOFLDimension, DimensionType.FlExtPlto);
                AddScatterBinaryDataOBXSegments(
                    pcsScatter,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeScatterPLTOMetaLen,
                    attributeScatterPLTOBinData);
                AddScatterMultipleTypeOBXSegment(
                    pcsScatter,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeScatterPLTOMultipleType,
                    null == pcsScatter || !scatterMultipleType.Keys.Contains(pcsScatter.Multiple) ? string.Empty : scatterMultipleType[pcsScatter.Multiple]);

                /* NRBC */
                Scattergram pcrsScatter = graph.GetScattergram(GraphDataType.Nrbc);
                // The NRBC bitmap, then its dimensions and binary data.
                AddScatterBmpOBXSegments(
                    DataName.Nrbc,
                    paraVer,
                    graycells,
                    pcrsScatter,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeScatterNrbcBmpData);

                AddScatterOBXSegments(
                    pcrsScatter,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeScatterNrbcFscDimension,
                    attributeScatterNrbcSscDimension,
                    attributeScatterNrbcFLDimension,
                    attributeScatterNrbcFsclogDimension,
                    attributeScatterNrbcMetaLen,
                    attributeScatterNrbcBinData);

                /* WNB */
                Scattergram wnbScatter = graph.GetScattergram(GraphDataType.Wnb);
                // The WNB bitmap, then its dimensions and binary data.
                AddScatterBmpOBXSegments(
                    DataName.Wnb,
                    paraVer,
                    graycells,
                    wnbScatter,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeScatterWnbBmpData);

                AddScatterOBXSegments(
                    wnbScatter,
                    msg,
                    retList,
                    ref itemSetID,
                    attributeScatterWnbFscDimension,
                    attributeScatterWnbSscDimension,
                    attributeScatterWnbFLDimension,
                    attributeScatterWnbFsclogDimension,
                    attributeScatterWnbMetaLen,
                    attributeScatterWnbBinData);

                /* RBCVHF and RBCSCT */
                if (null != expandInfo && GetRbcVhfAndRbcSctFlag(expandInfo.GraphDataType))
                {
                    // The RBC VHF and SCT blocks are sent only when expandInfo exists and
                    // GetRbcVhfAndRbcSctFlag accepts its GraphDataType. Both blocks read the same
                    // RbcVhf scattergram.
                    Scattergram rbcvhfScatter = graph.GetScattergram(GraphDataType.RbcVhf);
                    AddScatterBmpOBXSegments(
                        DataName.RbcVhf,
                        paraVer,
                        graycells,
                        rbcvhfScatter,
                        msg,
                        retList,
                        ref itemSetID,
                        attributeScatterRBCVHFBmpData);

                    AddScatterBinaryDataOBXSegments(
                        rbcvhfScatter,
                        msg,
                        retList,
                        ref itemSetID,
                        attributeScatterRBCVHFMetaLen,
                        attributeScatterRBCVHFBinData);

                    AddScatterDimensionOBXSegment(
                        rbcvhfScatter,
                        msg,
                        retList,
                        ref itemSetID,
                        attributeScatterRBCVHFHCDimension,
                        DimensionType.Hc);

                    AddScatterDimensionOBXSegment(
                        rbcvhfScatter,
                        msg,
                        retList,
                        ref itemSetID,
                        attributeScatterRBCVHFVOLDimension,
                        DimensionType.Vol);

                    // SCT reuses the VHF scattergram under different attribute names and dimension
                    // types: Fsc and Ssc instead of Hc and Vol.
                    Scattergram rbcsctScatter = rbcvhfScatter;
                    AddScatterBmpOBXSegments(
                        DataName.RbcSct,
                        paraVer,
                        graycells,
                        rbcsctScatter,
                        msg,
                        retList,
                        ref itemSetID,
                        attributeScatterRBCSCTBmpData);

                    AddScatterBinaryDataOBXSegments(
                        rbcsctScatter,
                        msg,
                        retList,
                        ref itemSetID,
                        attributeScatterRBCSCTMetaLen,
                        attributeScatterRBCSCTBinData);

                    AddScatterDimensionOBXSegment(
                        rbcsctScatter,
                        msg,
                        retList,
                        ref itemSetID,
                        attributeScatterRBCSCTFSDimension,
                        DimensionType.Fsc);

                    AddScatterDimensionOBXSegment(
                        rbcsctScatter,
                        msg,
                        retList,
                        ref itemSetID,
                        attributeScatterRBCSCTSSDimension,
                        DimensionType.Ssc);
                }

                // The chromatogram is written last among the graphs, unless hema WBC images
                // follow.
                AddChromatogramOBXSegments(graph.Chromato, msg, retList, ref itemSetID);

                if (null != expandInfo)
                {
                    List<HemaGraphData> hemaWbcGraphs = expandInfo.HemaSelectedWbcGraphs;
                    if (null != hemaWbcGraphs)
                    {
                        // graphIndex starts at 0, and AddHemaWbcGraphOBXSegments raises it before
                        // use, so numbered attributes start at 1. Graphs that return early consume
                        // no number.
                        int graphIndex = 0;
                        foreach (HemaGraphData hemaGraph in hemaWbcGraphs)
                        {
                            AddHemaWbcGraphOBXSegments(hemaGraph, msg, retList, ref itemSetID, ref graphIndex);
                        }
                    }
                }

                // The whole ordered list goes to msg only after every segment has been built.
                addSegmentRes = TryAddSegments(msg, retList);
                if (!addSegmentRes)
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
                        "HL7LisObjectConvertor.ToMessageAnalyzerResult:fail, value is {0}, msg is {1}, msh is {2}, pid is {3}, pv1 is {4}, obr is {5}, tryAddSegmentsRes is {6}, isSuccess is {7}.",
                        value,
                        msg,
                        msh,
                        pid,
                        pv1,
                        obr,
                        addSegmentRes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Writes one scanning cell category: a count OBX and a percentage OBX, each only when its
        /// code element and value exist, plus an NTE remark when either measurement was present.
        /// Both counters are shared with the enclosing result message.
        /// </summary>
        protected override void AddThirdPartyScanningCellCategorySegmentIsoImpl(
            string cellCategoryType,
            ThirdPartyScanningCellCategoryMeasurement measurement,
            string signOperaror,
            DateTime? signTime,
            LisMessage msg,
            List<ILisMsgSegment> segments,
            ref int obxSetID,
            ref int nteSetID)
        {
            // Set when either measurement is present. It decides whether the category's remark NTE
            // follows the OBX items.
            bool addCellCategoryRemark = false;
            LisCodeElement cellCategoryCode = null;
            string[] emptyValue = new string[] { };

            // itinerancy count.
            cellCategoryCode = GetScanningParamCodes(cellCategoryType, ThirdPartyScanningResultMeasureType.Count);
            // The count OBX needs a code element for this category and a non-null Count.
            if (null != cellCategoryCode && null != measurement.Count)
            {
                addCellCategoryRemark = true;
                
                // result and ref-range
                string resultString    = ThirdPartyScanningCellCategoryMeasurement.FormatCellCategoryCountValue(measurement.Count);
                // The limits use the same count formatter as the result, and GenerateRange
                // combines them.
                string lowLimitString  = ThirdPartyScanningCellCategoryMeasurement.FormatCellCategoryCountValue(measurement.CountLowLimit);
                string highLimitString = ThirdPartyScanningCellCategoryMeasurement.FormatCellCategoryCountValue(measurement.CountHighLimit);
                AddOBXSegment(
                    msg,
                    segments,
                    ref obxSetID,
                    DataTypeNM,
                    cellCategoryCode,
                    new string[] { resultString },
                    string.Empty,
                    GenerateRange(lowLimitString, highLimitString),
                    emptyValue,
                    emptyValue,
                    signOperaror,
                    signTime);
            }

            // itinerancy percentage.
            cellCategoryCode = GetScanningParamCodes(cellCategoryType, ThirdPartyScanningResultMeasureType.Percentage);
            // Without a percentage code element for this category, no percentage OBX is written
            // and the percentage does not trigger the remark.
            if (null != cellCategoryCode)
            {
                string resultValueString;
                string percentageLowLimitString;
                string percentageHighLimitString;

                // result and ref-range
                if (null != measurement.Percentage)
                {
                    // The remark is triggered once a percentage value exists, even when the count
                    // was absent.
                    addCellCategoryRemark = true;
                    // The result is formatted with one decimal and the limits with none. OBX-6 is
                    // the literal "%".
                    resultValueString = ThirdPartyScanningResultHelper.FormatPercentageValue(measurement.Percentage, 1);
                    percentageLowLimitString  = ThirdPartyScanningResultHelper.FormatPercentageValue(measurement.PercentageLowLimit, 0);
                    percentageHighLimitString = ThirdPartyScanningResultHelper.FormatPercentageValue(measurement.PercentageHighLimit, 0);

                    AddOBXSegment(
                        msg,
                        segments,
                        ref obxSetID,
                        DataTypeNM,
                        cellCategoryCode,
                        new string[] { resultValueString },
                        "%",
                        GenerateRange(
                            percentageLowLimitString,
                            percentageHighLimitString),
                        emptyValue,
                        emptyValue,
                        signOperaror,
                        signTime);
                }
            }

            // comment of CellCategory.
            if (addCellCategoryRemark)
            {
                // The remark uses nteSetID, shared with the enclosing message, so scanning remarks
                // continue the NTE numbering.
                AddNTESegment(msg, segments, ref nteSetID, ToProtocolScanningRemark(cellCategoryType, measurement.CellCategoryRemark));
            }
        }

        /// <summary>
        /// Writes a confirmation marker: an OBX with an empty value array that still carries the
        /// signer and sign time. This is why it uses the variant that keeps empty values.
        /// </summary>
        protected override void AddThirdPartyScanningResultConfirmedSegmentIsoImpl(
            string attributeConfirmedName,
            string signOperaror,
            DateTime? signTime,
            LisMessage msg,
            List<ILisMsgSegment> segments,
            ref int obxSetID)
        {
            string[] emptyValue = new string[] { };
            AddOBXSegmentIncludingEmptyValue(msg, segments, ref obxSetID, DataTypeST, GetScanningAttributeCode(attributeConfirmedName), emptyValue, string.Empty, string.Empty, emptyValue, emptyValue, signOperaror, signTime);
        }

        /// <summary>
        /// Writes a morphology's degree and percentage as OBX items, each only when its code
        /// element and value exist.
        /// </summary>
        protected override void AddThirdPartyScanningMophologySegmentIsoImpl(
            string mophologyType,
            ThirdPartyScanningMophology mophology,
            string signOperaror,
            DateTime? signTime,
            LisMessage msg,
            List<ILisMsgSegment> segments,
            ref int obxSetID)
        {
            LisCodeElement element = null;
            string[] emptyValue = new string[] { };
            string resultString;

            // mophology degree.
            element = GetScanningParamCodes(mophologyType, ThirdPartyScanningResultMeasureType.Degree);
            // The degree flag is mapped through toProtocolMophologyDegreeMap. A flag with no
            // protocol text gives an empty string, and no degree OBX is written.
            string degreeMorString = TryGetValue(toProtocolMophologyDegreeMap, mophology.Flag, string.Empty);
            if (null != element && !string.IsNullOrEmpty(degreeMorString))
            {
                AddOBXSegment(
                    msg,
                    segments,
                    ref obxSetID,
                    DataTypeNM,
                    element,
                    new string[] { degreeMorString },
                    string.Empty,
                    string.Empty,
                    emptyValue,
                    emptyValue,
                    signOperaror,
                    signTime);
            }

            // mophology percentage.
            element = GetScanningParamCodes(mophologyType, ThirdPartyScanningResultMeasureType.Percentage);
            // The percentage OBX needs a code element and a non-null Percentage. It is formatted
            // with one decimal and carries "%" as its unit.
            if (null != element)
            {
                if (null != mophology.Percentage)
                {
                    resultString = ThirdPartyScanningResultHelper.FormatPercentageValue(mophology.Percentage, 1);
                    AddOBXSegment(
                        msg,
                        segments,
                        ref obxSetID,
                        DataTypeNM,
                        element,
                        new string[] { resultString },
                        "%",
                        string.Empty,
                        emptyValue,
                        emptyValue,
                        signOperaror,
                        signTime);
                }
            }
        }

        /// <summary>
        /// Writes three PLT morphology basic-info OBX items: average PLT per high-power field, PLT
        /// concentration with its protocol unit, and the concentration level text. Each is dropped
        /// if its formatted value is empty.
        /// </summary>
        protected override void AddThirdPartyScanningPLTBaicInfoSegmentIsoImpl(ThirdPartyScanningPLTMophologyBasicInfo pLTMophologyBasicInfo, string signOperaror, DateTime? signTime, LisMessage msg, List<ILisMsgSegment> segments, ref int setID)
        {
            string resultString = string.Empty;
            string[] emptyValue = new string[] { };

            // Average PLT per HPF.
            resultString = ThirdPartyScanningPLTMophologyBasicInfo.FormatPLTMophologyBasicInfoValue(
                pLTMophologyBasicInfo.CountPerHPF,
                1);
            // Average PLT per high-power field, formatted with one decimal and sent with no unit.
            AddOBXSegment(
                msg,
                segments,
                ref setID,
                DataTypeNM,
                GetScanningAttributeCode(AttributeAveragePLTHPF),
                new string[] { resultString },
                string.Empty,
                string.Empty,
                emptyValue,
                emptyValue,
                signOperaror,
                signTime);

            // PLT concentration.
            resultString = ThirdPartyScanningPLTMophologyBasicInfo.FormatPLTMophologyBasicInfoValue(
                pLTMophologyBasicInfo.Concentration,
                1);
            // The concentration carries its unit converted by ToProtocolUnit, unlike the other two
            // items.
            AddOBXSegment(
                msg,
                segments,
                ref setID,
                DataTypeNM,
                GetScanningAttributeCode(AttributeConcentrationEST),
                new string[] { resultString },
                ToProtocolUnit(pLTMophologyBasicInfo.ConcentrationUnit),
                string.Empty,
                emptyValue,
                emptyValue,
                signOperaror,
                signTime);
            // The concentration level is sent as the text from
            // ToProtocolScanningPLTConcentrationLVL.
            AddOBXSegment(
                msg,
                segments,
                ref setID,
                DataTypeNM,
                GetScanningAttributeCode(AttributeConcentrationLVL),
                new string[] { ToProtocolScanningPLTConcentrationLVL(pLTMophologyBasicInfo.ConcentrationLVL) },
                string.Empty,
                string.Empty,
                emptyValue,
                emptyValue,
                signOperaror,
                signTime);
        }

        /// <summary>
        /// Writes one OBX per custom parameter. Nothing is written when the list is null or empty,
        /// or when the CustomParam code element is missing.
        /// </summary>
        private void AddCustomParamOBXSegment(List<CustomParamObject> customParamObjects, LisMessage msg, List<ILisMsgSegment> segments, ref int setID)
        {
            var emptySign = string.Empty;
            if (customParamObjects != null && customParamObjects.Count > 0)
            {
                LisCodeElement parentCodeElement = encodeSys.Parameters[CustomParam];
                if (null == parentCodeElement)
                {
                    return;
                }

                foreach (var customParamObject in customParamObjects)
                {
                    // Result and limits are formatted with each parameter's own Precision, so
                    // their decimal places can differ from one parameter to the next.
                    var resultString = CustomParamObject.FormatParamValue(customParamObject.Result, customParamObject.Precision);
                    var lowLimitString = CustomParamObject.FormatParamValue(customParamObject.LowLimit, customParamObject.Precision);
                    var highLimitString = CustomParamObject.FormatParamValue(customParamObject.HighLimit, customParamObject.Precision);
                    // Each custom parameter gets a variant of the parent code built from its
                    // ParamName, which is passed as both of the variant's identifying arguments.
                    var codeElement = parentCodeElement.GenerateExtraIdWithUserCodeNameVariant(customParamObject.ParamName, customParamObject.ParamName);
                    AddOBXSegment(
                        msg,
                        segments,
                        ref setID,
                        DataTypeNM,
                        codeElement,
                        new string[] { resultString },
                        ToProtocolUnit(customParamObject.Unit),
                        GenerateRange(lowLimitString, highLimitString),
                        GenerateFlags(customParamObject),
                        new string[] { },
                        emptySign,
                        null);
                }
            }
        }

        /// <summary>
        /// Encode Quality Control message.
        /// </summary>
        /// <param name="value">value will be encoded to msg.</param>
        /// <param name="msg">encoding buffer.</param>
        /// <returns> true if encode successfully,otherwise false.</returns>
        private bool ToMessageAnalyzerQCResult(object value, LisMessage msg)
        {
            // As with the other encoders, the wrong type throws ArgumentNullException naming
            // value.
            LisQCResult result = value as LisQCResult;
            if (null == result)
            {
                throw new ArgumentNullException("value");
            }

            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            HL7Msh msh = null;
            HL7Pid pid = null;
            HL7Obr obr = null;
            bool addSegmentRes = false;
            bool isSuccess = false;
            try
            {
                List<ILisMsgSegment> retList = new List<ILisMsgSegment>();

                QCResultInfo resultInfo = result.ResultInfo;
                Parameters parameters = resultInfo.TestParameters;
                QualityInfo quality = result.QualityInfo;
                AnalyzerResultFormattingParam formattingParam = result.FormattingParam;
                IAnalyzerRepository repository = (IAnalyzerRepository)RepositoryFactory.GetRepository(typeof(IAnalyzer));
                List<IAnalyzer> analyzers = repository.GetAnalyzers();
                // The instrument type for MSH-4 is found by matching the QC serial number against
                // each analyzer's first IVD. No match leaves None.
                IAnalyzer instrument = analyzers.FirstOrDefault(p => p.IVDs[0].SerialNo == quality.InstrumentSerialNo);
                InstrumentType instrumentModle = InstrumentType.None;
                if (instrument != null)
                {
                    instrumentModle = instrument.IVDs[0].InstrumentType;
                }

                // A QC result uses the same ORU^R01 message type as a sample result but processing
                // ID Q. GetsToObject uses that ID to route it to ToObjectAnalyzerQCResult.
                msh = EncodeMsh(msg, msg.MsgId, analyzerResultMsgType, QCMessageProcessingID, instrumentModle);
                if (null == msh)
                {
                    return false;
                }

                retList.Add(msh);
                // The QC PID carries the lot number and the valid date instead of patient data.
                pid = EncodePid(msg, OneIndex, quality);
                if (null == pid)
                {
                    return false;
                }

                retList.Add(pid);
                // The QC OBR carries the QC file number, the LJ service code, the test time and
                // the tester. ResultInfo.TestTime must have a value.
                obr = EncodeObr(msg, OneIndex, ServiceAttributeLJ, result);
                if (null == obr)
                {
                    return false;
                }

                retList.Add(obr);
                int itemSetID = OneIndex;
                string[] emptyValue = new string[] { };
                string emptyUnit = string.Empty;
                DateTime? emptyDate = null;

                string instrumentId = quality.InstrumentId;
                // Unset nullable modes and level give empty text, and AddOBXSegment then drops
                // those items.
                string takeMode = quality.SampleMode == null ? string.Empty : TryGetValue(sampleModeConsts, quality.SampleMode.Value, string.Empty);
                string bloodMode = quality.BloodMode == null ? string.Empty : TryGetValue(bloodModeConsts, quality.BloodMode.Value, string.Empty);
                string qcLevel = quality.Level == null ? string.Empty : TryGetValue(materialLevel, quality.Level.Value, string.Empty);
                string analyzeMode = ToMessageAnalyzeMode(quality.AnalyseMode);

                AddOBXSegment(msg, retList, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributeQcLevel],
                    new string[] { qcLevel }, emptyUnit, emptyUnit, emptyValue, emptyValue, emptyUnit, emptyDate);
                AddOBXSegment(msg, retList, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributeTakeMode],
                    new string[] { takeMode }, emptyUnit, emptyUnit, emptyValue, emptyValue, emptyUnit, emptyDate);
                AddOBXSegment(msg, retList, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributeBloodMode],
                    new string[] { bloodMode }, emptyUnit, emptyUnit, emptyValue, emptyValue, emptyUnit, emptyDate);
                AddOBXSegment(msg, retList, ref itemSetID, DataTypeIS, encodeSys.Attributes[AttributeAnalyzeMode],
                    new string[] { analyzeMode }, emptyUnit, emptyUnit, emptyValue, emptyValue, emptyUnit, emptyDate);
                // The instrument-name OBX uses InstrumentId under the same version and non-empty
                // gate as sample results.
                if (NeedSendInstrumentName(protocolVersion, instrumentId))
                {
                    AddOBXSegment(msg, retList, ref itemSetID, DataTypeST, encodeSys.Attributes[AttributeInstrumentName],
                    new string[] { instrumentId }, emptyUnit, emptyUnit, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                // The channel text comes from countChannelStrMap, or "0" when the channel is not
                // in the map.
                string crpCountChannelStr = LisObjectConvertorBase.countChannelStrMap.ContainsKey(result.Channel) ? LisObjectConvertorBase.countChannelStrMap[result.Channel] : "0";

                // CRP channel types use the CountChannel attribute and SAA types use the
                // SAACountChannel attribute. Any other channel sends neither, even though the text
                // was computed.
                if (crpCountChannelTypes.Contains(result.Channel))
                {
                    AddOBXSegment(msg, retList, ref itemSetID, DataTypeST, encodeSys.Attributes[AttributeCountChannel],
                        new string[] { crpCountChannelStr }, emptyUnit, emptyUnit, emptyValue, emptyValue, emptyUnit, emptyDate);
                }
                else if (saaCountChannelTypes.Contains(result.Channel))
                {
                    AddOBXSegment(msg, retList, ref itemSetID, DataTypeST, encodeSys.Attributes[AttributeSAACountChannel],
                        new string[] { crpCountChannelStr }, emptyUnit, emptyUnit, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                // Parameters are encoded exactly as in ToMessageAnalyzerResult: one OBX per code
                // element, with converted unit, range, flags and custom flags.
                foreach (ParamObject para in parameters)
                {
                    string paraType = para.Name;
                    IEnumerable<LisCodeElement> codeElements = CheckAndGetParamCodes(paraType);
                    UnitConvertInfo unitInfo = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(i => i.ParamName == paraType && i.Unit == para.Unit);
                    string paramValue = GetFormattedParamValue(unitInfo, para, formattingParam);
                    string lower = ParamObject.FormatParamValue(unitInfo, para.Low);
                    string upper = ParamObject.FormatParamValue(unitInfo, para.High);
                    foreach (LisCodeElement ele in codeElements)
                    {
                        AddOBXSegment(msg, retList, ref itemSetID, DataTypeNM, ele, new string[] { paramValue }, ToProtocolUnit(para.Unit), GenerateRange(lower, upper), GenerateFlags(unitInfo, para), GenerateCustomFlags(para), emptyUnit, emptyDate);
                    }
                }

                // The QC segments go to msg in one call, in build order.
                addSegmentRes = TryAddSegments(msg, retList);
                if (!addSegmentRes)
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
                        "HL7LisObjectConvertor.ToMessageAnalyzerQCResult:fail, value is {0}, msg is {1}, msh is {2}, pid is {3},  obr is {4}, tryAddSegmentsRes is {5}, isSuccess is {6}.",
                        value,
                        msg,
                        msh,
                        pid,
                        obr,
                        addSegmentRes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Add histogram OBX segment
        /// </summary>
        /// <param name="hist">Histogram</param>
        /// <param name="histType">Histogram type.</param>
        /// <param name="msg">LisMsg to which add OBX segment.</param>
        /// <param name="segments">LisMsgSegments to which add segment.</param>
        /// <param name="obxSetID">OBX segment SetID.</param>
        /// <param name="leftLineAttribute">Attribute of left line value.</param>
        /// <param name="rightLineAttribute">Attribute of right line value.</param>
        /// <param name="metaDataLenAttribute">Attribute of meta data length value.</param>
        /// <param name="totalAttribute">Attribute of total attribute.</param>
        /// <param name="binaryDataAttribute">Attribute of binary data attribute.</param>
        /// <param name="bmpDataAttribute">Attribute of bmp data attribute.</param>
        private void AddHistogramOBXSegments(
            Histogram hist,
            HistType histType,
            LisMessage msg,
            List<ILisMsgSegment> segments,
            ref int obxSetID,
            string leftLineAttribute,
            string rightLineAttribute,
            string metaDataLenAttribute,
            string totalAttribute,
            string binaryDataAttribute,
            string bmpDataAttribute)
        {
            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            if (null == segments)
            {
                throw new ArgumentNullException("segments");
            }

            // A null histogram returns without logging, since isSuccess is only checked inside the
            // try.
            if (null == hist)
            {
                return;
            }

            bool isSegmentWorthy = true;
            byte[] histData = hist.GetData();
            // For protocol versions above the one tested here, the four numeric attributes are
            // sent only when histGraph is Binary, and empty histogram data ends the method. Older
            // versions always send them and go on even with empty data.
            if (LisProtocolWords.IsVersionAbove(protocolVersion, "vetXpertHL7V1"))
            {
                if (!CommunicationGraphDataHelper.IsBinary(histGraph))
                {
                    isSegmentWorthy = false;
                }

                if (null == histData || histData.Length <= 0)
                {
                    return;
                }
            }

            bool getElementsRes = false;
            EncodeElements codes = null;
            bool isSuccess = false;
            try
            {
                string className = string.Empty;
                string leftLineTempName = string.Empty;
                string rightLineTempName = string.Empty;
                string metaDataLenTempName = string.Empty;
                string totalTempName = string.Empty;
                string binaryDataTempName = string.Empty;
                string bmpDataTempName = string.Empty;

                // className is overwritten by each call, so the lookup below uses the class from
                // the last attribute. All six attributes passed together must share one class.
                GenerateGraphAttributeName(leftLineAttribute, out className, out leftLineTempName);
                GenerateGraphAttributeName(rightLineAttribute, out className, out rightLineTempName);
                GenerateGraphAttributeName(metaDataLenAttribute, out className, out metaDataLenTempName);
                GenerateGraphAttributeName(totalAttribute, out className, out totalTempName);
                GenerateGraphAttributeName(binaryDataAttribute, out className, out binaryDataTempName);
                GenerateGraphAttributeName(bmpDataAttribute, out className, out bmpDataTempName);

                // A missing class returns before any OBX is written, and the failure is logged
                // with the attribute names.
                getElementsRes = encodeSys.TryGetHist(className, out codes);
                if (!getElementsRes || null == codes)
                {
                    return;
                }

                // left line, right line, meta data len, total only in special histGraph
                string[] emptyValue = new string[] { };
                string emptyUnit = string.Empty;
                DateTime? emptyDate = null;
                if (isSegmentWorthy)
                {
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[leftLineTempName], new string[] { hist.Left.ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[rightLineTempName], new string[] { hist.Right.ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                    // The meta-length item is always sent as the fixed value 1 when the numeric
                    // attributes are written.
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[metaDataLenTempName], new string[] { 1.ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[totalTempName], new string[] { hist.Total.ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                LisCodeElement dataEle = null;
                byte[] data = null;
                string[] value = null;
                // The payload depends on histGraph. Bitmap and PNG settings send an Image/BMP
                // value, and Binary sends Application/Octer-stream data from GetsHistData. Any
                // other setting sends no payload.
                switch (histGraph)
                {
                    case CommunicationGraphData.DisplayBmp:
                    case CommunicationGraphData.PrintBmp:
                    case CommunicationGraphData.DisplayPng:
                    case CommunicationGraphData.PrintPng:
                        dataEle = codes[bmpDataTempName];
                        bool isPrintImage = CommunicationCatalogs.Instance.IsPrintImage(histGraph);
                        bool isPngImage = CommunicationCatalogs.Instance.IsPngImage(histGraph);
                        // An histogram already held as a bitmap is sent as is. Otherwise
                        // DrawHistBmp renders it, with print and PNG choices taken from
                        // CommunicationCatalogs for the current setting.
                        data = hist.IsBmp ? hist.GetData() : DrawHistBmp(Logger, histType, hist, isPrintImage, isPngImage);
                        // ED components in order: empty source, type, subtype, encoding, Base64
                        // data. ParseOBX reads back only the last one.
                        value = null == data ? null : new string[] { string.Empty, StreamTypeImage, StreamSubTypeBmp, StreamEncodingBase64, Convert.ToBase64String(data) };
                        break;
                    case CommunicationGraphData.Binary:
                        dataEle = codes[binaryDataTempName];
                        data = GetsHistData(hist);
                        value = null == data ? null : new string[] { string.Empty, StreamTypeApplication, StreamSubTypeOcter, StreamEncodingBase64, Convert.ToBase64String(data) };
                        break;
                    default:
                        break;
                }

                // The payload OBX is written only when there are bytes to send. A null or empty
                // render produces no item.
                if (null != data && data.Length > 0)
                {
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeEd, dataEle, value, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.AddHistogramOBXSegments:fail, hist is {0}, msg is {1}, segments is {2}, obxSetID is {3}, leftLineAttribute is {4}, rightLineAttribute is {5}, metaDataLenAttribute is {6}, totalAttribute is {7}, binaryDataAttribute is {8}, bmpDataAttribute is {9}, getElementsRes is {10}, codes is {11}, isSuccess is {12}.",
                        hist,
                        msg,
                        segments,
                        obxSetID,
                        leftLineAttribute,
                        rightLineAttribute,
                        metaDataLenAttribute,
                        totalAttribute,
                        binaryDataAttribute,
                        bmpDataAttribute,
                        getElementsRes,
                        codes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Add attributes shared by scatter obx segments.
        /// </summary>
        /// <param name="analyzeInfo">anlyzeInfo.</param>
        /// <param name="graph">scatter graph data.</param>
        /// <param name="msg">LisMsg to which add OBX segment.</param>
        /// <param name="segments">LisMsgSegments to which add segment.</param>
        /// <param name="setID">OBX segment SetID.</param>
        private void AddScatterCommonAttributesOBXSegments(AnalyseInfo analyzeInfo, GraphData graph, LisMessage msg, List<ILisMsgSegment> segments, ref int setID)
        {
            CommunicationGraphData scatterGraphTemp = CommunicationGraphData.None;
            string className = string.Empty;
            string paraVersionID = string.Empty;
            string scatterHiddenFlagsID = string.Empty;
            bool getElementsRes = false;
            EncodeElements commonCodes = null;
            bool isSuccess = false;
            try
            {
                // Only Binary scatter output carries these attributes. Any other setting counts as
                // success and writes nothing, so nothing is logged.
                scatterGraphTemp = scatterGraph;
                if (CommunicationGraphData.Binary != scatterGraphTemp)
                {
                    isSuccess = true;
                    return;
                }

                GenerateGraphAttributeName(attributeScatterCommonParaVer, out className, out paraVersionID);
                GenerateGraphAttributeName(attributeScatterCommonGraphicFlags, out className, out scatterHiddenFlagsID);
                // Missing common codes also count as success and write nothing.
                getElementsRes = encodeSys.TryGetScatter(className, out commonCodes);
                if (!getElementsRes || null == commonCodes)
                {
                    isSuccess = true;
                    return;
                }

                string[] emptyValue = new string[] { };
                string emptyUnit = string.Empty;
                DateTime? emptyDate = null;
                // The parameter version is written as the text mapped from ParaVersionConsts, or
                // dropped when unmapped.
                AddOBXSegment(msg, segments, ref setID, DataTypeIS, commonCodes[paraVersionID], new string[] { TryGetValue(ParaVersionConsts, analyzeInfo.ParaVersion, string.Empty) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                byte[] hideFlags = graph.ScatterHiddenFlags;
                // Converts the hidden-flag bytes with CollectionAdditory.ToMaskIndice and casts
                // each resulting index to a byte for the payload.
                byte[] convertedHideFlags = (from i in CollectionAdditory.ToMaskIndice(hideFlags) select (byte)i).ToArray();
                // The hidden-flags payload is written only when at least one index results.
                if (null != convertedHideFlags && convertedHideFlags.Length > 0)
                {
                    string[] value = new string[] { string.Empty, StreamTypeApplication, StreamSubTypeOcter, StreamEncodingBase64, Convert.ToBase64String(convertedHideFlags) };
                    AddOBXSegment(msg, segments, ref setID, DataTypeEd, commonCodes[scatterHiddenFlagsID], value, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.AddScatterCommonAttributesSegments:fail, analyzeInfo is {0}, graph is {1}, msg is {2}, segments is {3}, setID is {4}, scatterGraphTemp is {5}, className is {6}, paraVersionID is {7}, scatterHiddenFlagsID is {8}, tryGetCommonCodesRes is {9}, commonCodes is {10}, isSuccess is {11}.",
                        analyzeInfo,
                        graph,
                        msg,
                        segments,
                        setID,
                        scatterGraphTemp,
                        className,
                        paraVersionID,
                        scatterHiddenFlagsID,
                        getElementsRes,
                        commonCodes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Add scatter BMP OBX segments.
        /// </summary>
        /// <param name="type">scatter type.</param>
        /// <param name="ver">scatter version.</param>
        /// <param name="grayCells">graycell information.</param>
        /// <param name="scatter">scatter data.</param>
        /// <param name="msg">LisMsg to which add segment.</param>
        /// <param name="segments">LisMsgSegments to which add segment.</param>
        /// <param name="obxSetID">OBX segment setID.</param>
        /// <param name="bmpDataAttribute">Bmpdata Attribute.</param>
        private void AddScatterBmpOBXSegments(DataName type, ParaSeqVer ver, CellType[] grayCells, Scattergram scatter, LisMessage msg, List<ILisMsgSegment> segments, ref int obxSetID, string bmpDataAttribute)
        {
            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            if (null == segments)
            {
                throw new ArgumentNullException("segments");
            }

            if (null == scatter)
            {
                return;
            }

            // Bitmaps are sent only when scatterGraph is an image setting. Binary output uses the
            // dimension and binary-data methods instead.
            if (!CommunicationGraphDataHelper.IsImage(scatterGraph))
            {
                return;
            }

            byte[] pngBuf = scatter.DataBuf;
            // Protocol versions above the one tested here skip a scattergram with no buffer. Older
            // versions go on and may render one.
            if (LisProtocolWords.IsVersionAbove(protocolVersion, "vetXpertHL7V1"))
            {
                if (null == pngBuf || pngBuf.Length <= 0)
                {
                    return;
                }
            }
            
            bool getElementsRes = false;
            EncodeElements codes = null;
            bool isSuccess = false;
            try
            {
                string className = string.Empty;
                string bmpDataTempName = string.Empty;

                // The class and attribute names are derived from bmpDataAttribute, which selects
                // the code set for this scattergram.
                GenerateGraphAttributeName(bmpDataAttribute, out className, out bmpDataTempName);
                getElementsRes = encodeSys.TryGetScatter(className, out codes);
                if (!getElementsRes || null == codes)
                {
                    return;
                }
                
                string[] value = null;
                byte[] buf = null;
                bool isPrintImage = CommunicationCatalogs.Instance.IsPrintImage(scatterGraph);
                bool isPngImage = CommunicationCatalogs.Instance.IsPngImage(scatterGraph);
                // A scattergram already held as a bitmap is sent from DataBuf. Otherwise
                // DrawScatterBmp renders it from the type, parameter version and gray cells.
                if (scatter.IsBmp)
                {
                    buf = scatter.DataBuf;
                }
                else
                {
                    buf = DrawScatterBmp(Logger, type, ver, grayCells, scatter, isPrintImage, isPngImage);
                }

                value = buf == null ? null : new string[] { string.Empty, StreamTypeImage, StreamSubTypeBmp, StreamEncodingBase64, Convert.ToBase64String(buf) };
                // Only a non-empty buffer produces an OBX. It is labelled Image/BMP and
                // Base64-encoded.
                if (null != buf && buf.Length > 0)
                {
                    string[] emptyValue = new string[] { };
                    string emptyUnit = string.Empty;
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeEd, codes[bmpDataTempName], value, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, null);
                }

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.AddScatterBmpOBXSegments:fail, type is {0}, scatter is {1}, msg is {2}, segments is {3}, obxSetID is {4}, bmpDataAttribute is {5}, getCodesRes is {6}, codes is {7}, isSuccess is {8}.",
                        type,
                        scatter,
                        msg,
                        segments,
                        obxSetID,
                        bmpDataAttribute,
                        getElementsRes,
                        codes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Add XBL scatter multiple type OBX segments.
        /// </summary>
        /// <param name="scatter">scatter data.</param>
        /// <param name="msg">LisMsg to which add segment.</param>
        /// <param name="segments">LisMsgSegments to which add segment.</param>
        /// <param name="obxSetID">OBX segment setID.</param>
        /// <param name="multipleTypeAttribute">MultipleTypeAttribute.</param>
        /// <param name="multipleType">MultipleType.</param>
        private void AddScatterMultipleTypeOBXSegment(Scattergram scatter, LisMessage msg, List<ILisMsgSegment> segments, ref int obxSetID, string multipleTypeAttribute, string multipleType)
        {
            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            if (null == segments)
            {
                throw new ArgumentNullException("segments");
            }

            if (null == scatter)
            {
                return;
            }

            byte[] compressedBuf = scatter.DataBuf;
            // Protocol versions above the one tested here send this item only for Binary scatter
            // output with a non-empty buffer. Older versions send it whenever codes exist.
            if (LisProtocolWords.IsVersionAbove(protocolVersion, "vetXpertHL7V1"))
            {
                if (!CommunicationGraphDataHelper.IsBinary(scatterGraph))
                {
                    return;
                }

                if (null == compressedBuf || compressedBuf.Length <= 0)
                {
                    return;
                }
            }

            bool getElementsRes = false;
            EncodeElements codes = null;
            bool isSuccess = false;
            try
            {
                string className = string.Empty;
                string multipleTypeTempName = string.Empty;

                GenerateGraphAttributeName(multipleTypeAttribute, out className, out multipleTypeTempName);
                getElementsRes = encodeSys.TryGetScatter(className, out codes);
                if (!getElementsRes || null == codes)
                {
                    return;
                }

                string[] emptyValue = new string[] { };
                string emptyUnit = string.Empty;
                DateTime? emptyDate = null;
                // The value is the multiple-type text. An empty text, which the caller passes when
                // Multiple is unmapped, drops the OBX.
                AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[multipleTypeTempName], new string[] { multipleType.ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.AddScatterMultipleTypeOBXSegment:fail, scatter is {0}, segments is {1}, obxSetID is {2}, multipleTypeAttribute is {3}, multipleType is {4}, isSuccess is {5}.",
                        scatter,
                        segments,
                        obxSetID,
                        multipleTypeAttribute,
                        multipleType,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Add scatter binary data OBX segments.
        /// </summary>
        /// <param name="scatter">scatter data.</param>
        /// <param name="msg">LisMsg to which add segment.</param>
        /// <param name="segments">LisMsgSegments to which add segment.</param>
        /// <param name="obxSetID">OBX segment setID.</param>
        /// <param name="metaDataLenAttribute">MetaDataLength Attribute.</param>
        /// <param name="binaryDataAttribute">BinaryData Attribute.</param>
        private void AddScatterBinaryDataOBXSegments(Scattergram scatter, LisMessage msg, List<ILisMsgSegment> segments, ref int obxSetID, string metaDataLenAttribute, string binaryDataAttribute)
        {
            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            if (null == segments)
            {
                throw new ArgumentNullException("segments");
            }

            if (null == scatter)
            {
                return;
            }

            byte[] compressedBuf = scatter.DataBuf;
            // Uses the same version gate as the other scatter methods: newer versions need Binary
            // output and data.
            if (LisProtocolWords.IsVersionAbove(protocolVersion, "vetXpertHL7V1"))
            {
                if (!CommunicationGraphDataHelper.IsBinary(scatterGraph))
                {
                    return;
                }

                if (null == compressedBuf || compressedBuf.Length <= 0)
                {
                    return;
                }
            }

            bool getElementsRes = false;
            EncodeElements codes = null;
            bool isSuccess = false;
            try
            {
                string className = string.Empty;
                string metaDataLenTempName = string.Empty;
                string binaryDataTempName = string.Empty;

                GenerateGraphAttributeName(metaDataLenAttribute, out className, out metaDataLenTempName);
                GenerateGraphAttributeName(binaryDataAttribute, out className, out binaryDataTempName);
                getElementsRes = encodeSys.TryGetScatter(className, out codes);
                if (!getElementsRes || null == codes)
                {
                    return;
                }

                string[] emptyValue = new string[] { };
                string emptyUnit = string.Empty;
                DateTime? emptyDate = null;
                // The meta-length item is the fixed value 1 and is written whenever codes exist.
                // On older versions that can happen even with non-binary output.
                AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[metaDataLenTempName], new string[] { 1.ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                string[] value;
                // The binary payload itself is sent only for Binary output with a non-empty
                // buffer, labelled Application/Octer-stream.
                if (scatterGraph == CommunicationGraphData.Binary && null != compressedBuf && compressedBuf.Length > 0)
                {
                    value = new string[] { string.Empty, StreamTypeApplication, StreamSubTypeOcter, StreamEncodingBase64, Convert.ToBase64String(compressedBuf) };
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeEd, codes[binaryDataTempName], value, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.AddScatterBinaryDataOBXSegments:fail, scatter is {0}, segments is {1}, obxSetID is {2}, metaDataLenAttribute is {3}, binaryDataAttribute is {4}, isSuccess is {5}.",
                        scatter,
                        segments,
                        obxSetID,
                        metaDataLenAttribute,
                        binaryDataAttribute,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Add scatter dimension OBX segment.
        /// </summary>
        /// <param name="scatter">scatter data.</param>
        /// <param name="msg">LisMsg to which add segment.</param>
        /// <param name="segments">LisMsgSegments to which add segment.</param>
        /// <param name="obxSetID">OBX segment setID.</param>
        /// <param name="dimensionattribute">dimensionattribute.</param>
        /// <param name="dimensionattributeType">dimension type.</param>
        private void AddScatterDimensionOBXSegment(Scattergram scatter, LisMessage msg, List<ILisMsgSegment> segments, ref int obxSetID, string dimensionattribute, DimensionType dimensionattributeType)
        {
            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            if (null == segments)
            {
                throw new ArgumentNullException("segments");
            }

            if (null == scatter)
            {
                return;
            }

            byte[] compressedBuf = scatter.DataBuf;
            // Newer protocol versions need Binary output and a non-empty buffer before any
            // dimension is written.
            if (LisProtocolWords.IsVersionAbove(protocolVersion, "vetXpertHL7V1"))
            {
                if (!CommunicationGraphDataHelper.IsBinary(scatterGraph))
                {
                    return;
                }

                if (null == compressedBuf || compressedBuf.Length <= 0)
                {
                    return;
                }
            }

            bool getElementsRes = false;
            EncodeElements codes = null;
            bool isSuccess = false;
            try
            {
                string className = string.Empty;
                string dimensionTemName = string.Empty;

                GenerateGraphAttributeName(dimensionattribute, out className, out dimensionTemName);
                getElementsRes = encodeSys.TryGetScatter(className, out codes);
                if (!getElementsRes || null == codes)
                {
                    return;
                }

                string[] emptyValue = new string[] { };
                string emptyUnit = string.Empty;
                DateTime? emptyDate = null;
                // A single dimension value, read from the scattergram by the requested dimension
                // type and written as numeric text.
                AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[dimensionTemName], new string[] { scatter.GetDimensionValue(dimensionattributeType).ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.AddScatterDimensionOBXSegment:fail, scatter is {0}, segments is {1}, obxSetID is {2}, dimensionattribute is {3}, dimensionattributeType is {4}, isSuccess is {5}.",
                        scatter,
                        segments,
                        obxSetID,
                        dimensionattribute,
                        dimensionattributeType,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Add scatter OBX segments.
        /// </summary>
        /// <param name="scatter">scatter data.</param>
        /// <param name="msg">LisMsg to which add segment.</param>
        /// <param name="segments">LisMsgSegments to which add segment.</param>
        /// <param name="obxSetID">OBX segment setID.</param>
        /// <param name="fscattribute">fscAttribute.</param>
        /// <param name="sscattribute">sscAttribute.</param>
        /// <param name="flattribute">flAttribute.</param>
        /// <param name="fsclogattribute">fsclogAttribute.</param>
        /// <param name="metaDataLenAttribute">MetaDataLen Attribute.</param>
        /// <param name="binaryDataAttribute">BinaryData Attribute.</param>
        private void AddScatterOBXSegments(Scattergram scatter, LisMessage msg, List<ILisMsgSegment> segments, ref int obxSetID, string fscattribute, string sscattribute, string flattribute, string fsclogattribute, string metaDataLenAttribute, string binaryDataAttribute)
        {
            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            if (null == segments)
            {
                throw new ArgumentNullException("segments");
            }

            if (null == scatter)
            {
                return;
            }

            byte[] compressedBuf = scatter.DataBuf;
            // Uses the same version gate as the other scatter methods.
            if (LisProtocolWords.IsVersionAbove(protocolVersion, "vetXpertHL7V1"))
            {
                if (!CommunicationGraphDataHelper.IsBinary(scatterGraph))
                {
                    return;
                }

                if (null == compressedBuf || compressedBuf.Length <= 0)
                {
                    return;
                }
            }

            bool getElementsRes = false;
            EncodeElements codes = null;
            bool isSuccess = false;
            try
            {
                string className = string.Empty;
                string fscTempName = string.Empty;
                string sscTempName = string.Empty;
                string flTempName = string.Empty;
                string fsclogTempName = string.Empty;
                string metaDataLenTempName = string.Empty;
                string binaryDataTempName = string.Empty;

                GenerateGraphAttributeName(fscattribute, out className, out fscTempName);
                GenerateGraphAttributeName(sscattribute, out className, out sscTempName);
                GenerateGraphAttributeName(flattribute, out className, out flTempName);
                GenerateGraphAttributeName(fsclogattribute, out className, out fsclogTempName);
                GenerateGraphAttributeName(metaDataLenAttribute, out className, out metaDataLenTempName);
                GenerateGraphAttributeName(binaryDataAttribute, out className, out binaryDataTempName);
                getElementsRes = encodeSys.TryGetScatter(className, out codes);
                if (!getElementsRes || null == codes)
                {
                    return;
                }

                string[] emptyValue = new string[] { };
                string emptyUnit = string.Empty;
                DateTime? emptyDate = null;
                // Order within the block: meta length, then the Fsc, Ssc, Fl and FscLog
                // dimensions, then the binary payload. This order fixes their set IDs.
                AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[metaDataLenTempName], new string[] { 1.ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[fscTempName], new string[] { scatter.GetDimensionValue(DimensionType.Fsc).ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[sscTempName], new string[] { scatter.GetDimensionValue(DimensionType.Ssc).ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[flTempName], new string[] { scatter.GetDimensionValue(DimensionType.Fl).ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[fsclogTempName], new string[] { scatter.GetDimensionValue(DimensionType.FscLog).ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                string[] value;
                // The payload needs Binary output and data even on older versions, where the
                // dimension items above are still written.
                if (scatterGraph == CommunicationGraphData.Binary && null != compressedBuf && compressedBuf.Length > 0)
                {
                    value = new string[] { string.Empty, StreamTypeApplication, StreamSubTypeOcter, StreamEncodingBase64, Convert.ToBase64String(compressedBuf) };
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeEd, codes[binaryDataTempName], value, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.AddScatterOBXSegments:fail, scatter is {0}, segments is {1}, obxSetID is {2}, fscAttribute is {3}, sscAttribute is {4}, flAttribute is {5}, fsclogAttribute is {6}, metaDataLenAttribute is {7}, binaryDataAttribute is {8}, tryGetCodesRes is {9}, codes is {10}, isSuccess is {11}.",
                        scatter,
                        segments,
                        obxSetID,
                        fscattribute,
                        sscattribute,
                        flattribute,
                        fsclogattribute,
                        metaDataLenAttribute,
                        binaryDataAttribute,
                        getElementsRes,
                        codes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Add chromatogram segments.
        /// </summary>
        /// <param name="chroma">chromatogram data.</param>
        /// <param name="msg">LisMsg to which add segment.</param>
        /// <param name="segments">LisMsgSegments to which add segment.</param>
        /// <param name="obxSetID">OBX segment setID.</param>
        private void AddChromatogramOBXSegments(Chromatogram chroma, LisMessage msg, List<ILisMsgSegment> segments, ref int obxSetID)
        {
            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            if (null == segments)
            {
                throw new ArgumentNullException("segments");
            }

            if (null == chroma)
            {
                return;
            }

            // A None setting writes no chromatogram items at all.
            if (CommunicationGraphData.None == chromaGraph)
            {
                return;
            }

            bool getElementsRes = false;
            EncodeElements codes = null;
            bool isSuccess = false;
            try
            {
                // The chromatogram uses one code set with no class-name lookup, unlike the
                // histogram and scatter methods.
                getElementsRes = encodeSys.TryGetChroma(out codes);
                if (!getElementsRes || null == codes)
                {
                    return;
                }

                string[] emptyValue = new string[] { };
                string emptyUnit = string.Empty;
                DateTime? emptyDate = null;
                float f = 1f;
                // The byte size of one float, 4, is sent as the meta length of both the wave and
                // the baseline samples.
                int datalen = BitConverter.GetBytes(f).Length;
                // A negative numeric value is sent as this marker instead of a number.
                string errertag = "****";
                // Meta lengths and axis maxima are sent only for Binary output. Image output sends
                // just the areas, the peaks and the rendered image.
                if (CommunicationGraphData.Binary == chromaGraph)
                {
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[attributeChromaWaveDataMetaLen], new string[] { datalen.ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[attributeChromaBaseLineDataMetaLen], new string[] { datalen.ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[attributeChromaMaxAxisX], new string[] { chroma.MaxAxisX.ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[attributeChromaMaxAxisY], new string[] { chroma.MaxAxisY.ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                // The total area is written with two decimals. For example, 12.5 gives "12.50"
                // under a '.' culture, and any negative area gives "****".
                AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[attributeChromaTotalArea], new string[] { chroma.TotalArea < 0 ? errertag : chroma.TotalArea.ToString("F2", CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);

                // Per peak: retention time with one decimal, area with two, and area percent with
                // one. Binary output adds start and end times. Attribute names come from
                // chromaPeakAttributeDict by peak type and field.
                foreach (ChromatoPeak peak in chroma.Peaks)
                {
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[chromaPeakAttributeDict[peak.Type][ChromaPeakInfoField.RTime]], new string[] { peak.RTime < 0 ? errertag : peak.RTime.ToString("F1", CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[chromaPeakAttributeDict[peak.Type][ChromaPeakInfoField.Area]], new string[] { peak.Area < 0 ? errertag : peak.Area.ToString("F2", CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[chromaPeakAttributeDict[peak.Type][ChromaPeakInfoField.AreaPer]], new string[] { peak.AreaPercent < 0 ? errertag : peak.AreaPercent.ToString("F1", CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                    if (CommunicationGraphData.Binary == chromaGraph)
                    {
                        AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[chromaPeakAttributeDict[peak.Type][ChromaPeakInfoField.STime]], new string[] { peak.StartTime < 0 ? errertag : peak.StartTime.ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                        AddOBXSegment(msg, segments, ref obxSetID, DataTypeNM, codes[chromaPeakAttributeDict[peak.Type][ChromaPeakInfoField.ETime]], new string[] { peak.EndTime < 0 ? errertag : peak.EndTime.ToString(CultureInfo.CurrentCulture) }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                    }
                }

                switch (chromaGraph)
                {
                    case CommunicationGraphData.Binary:
                        // The wave and the baseline are each serialised by ToByteArray and sent
                        // only when non-empty, labelled Application/Octer-stream.
                        byte[] buf = ToByteArray(chroma.Wave);
                        string[] value = null == buf ? null : new string[] { string.Empty, StreamTypeApplication, StreamSubTypeOcter, StreamEncodingBase64, Convert.ToBase64String(buf) };
                        if (null != buf && buf.Length > 0)
                        {
                            AddOBXSegment(msg, segments, ref obxSetID, DataTypeEd, codes[attributeChromaWaveData], value, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                        }

                        buf = ToByteArray(chroma.BaseLine);
                        value = null == buf ? null : new string[] { string.Empty, StreamTypeApplication, StreamSubTypeOcter, StreamEncodingBase64, Convert.ToBase64String(buf) };
                        if (null != buf && buf.Length > 0)
                        {
                            AddOBXSegment(msg, segments, ref obxSetID, DataTypeEd, codes[attributeChromaBaseLineData], value, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                        }

                        break;
                    case CommunicationGraphData.PrintBmp:
                    case CommunicationGraphData.DisplayBmp:
                    case CommunicationGraphData.DisplayPng:
                    case CommunicationGraphData.PrintPng:
                        bool isPrintImage = CommunicationCatalogs.Instance.IsPrintImage(chromaGraph);
                        bool isPngImage = CommunicationCatalogs.Instance.IsPngImage(chromaGraph);
                        // Image settings render the chromatogram with DrawChromaBmp, using print
                        // and PNG choices for the current setting, and send it as Image/BMP.
                        buf = DrawChromaBmp(Logger, chroma, isPrintImage, isPngImage);
                        value = null == buf ? null : new string[] { string.Empty, StreamTypeImage, StreamSubTypeBmp, StreamEncodingBase64, Convert.ToBase64String(buf) };
                        if (null != buf && buf.Length > 0)
                        {
                            AddOBXSegment(msg, segments, ref obxSetID, DataTypeEd, codes[attributeChromaBmpData], value, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                        }

                        break;
                    default:
                        break;
                }

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.AddChromatogramOBXSegments:fail, chroma is {0}, msg is {1}, segments is {2}, obxSetID is {3}, getElementsRes is {4}, codes is {5}, isSuccess is {6}",
                        chroma,
                        msg,
                        segments,
                        obxSetID,
                        getElementsRes,
                        codes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Add OBX segments of hema wbc graph to <paramref name="segments"/>. The attributes include wbc1@1, wbc1@angle.
        /// </summary>
        /// <param name="hemaGraph">data of hema graph.</param>
        /// <param name="msg">message will be operated.</param>
        /// <param name="segments">segment list of the message.</param>
        /// <param name="obxSetID">set id of the OBX segment.</param>
        /// <param name="graphIndex">the index of graph among all hema graphs.</param>
        private void AddHemaWbcGraphOBXSegments(HemaGraphData hemaGraph, LisMessage msg, List<ILisMsgSegment> segments, ref int obxSetID, ref int graphIndex)
        {
            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            if (null == segments)
            {
                throw new ArgumentNullException("segments");
            }

            // A null graph or frame image is logged and skipped before graphIndex moves, so later
            // graphs keep consecutive numbers.
            if (null == hemaGraph)
            {
                LisRecorder.RecordInfo(Logger, "HL7LisObjectConvertor.AddHemaWbcGraphOBXSegments: null == hemaGraph");
                return;
            }

            ThirdPartyScanningFrameImage frameImage = hemaGraph.FrameImage;
            if (null == frameImage)
            {
                LisRecorder.RecordInfo(Logger, "HL7LisObjectConvertor.AddHemaWbcGraphOBXSegments: null == frameImage");
                return;
            }

            bool getElementsRes = false;
            EncodeElements codes = null;
            bool isSuccess = false;
            try
            {
                string className = string.Empty;
                string tempGraphDataName = string.Empty;
                string tempCellTypeName = string.Empty;
                string[] emptyValue = new string[] { };
                string emptyUnit = string.Empty;
                DateTime? emptyDate = null;

                GenerateGraphAttributeName(attributehemaWbcGraphData, out className, out tempGraphDataName);
                GenerateGraphAttributeName(attributehemaWbcGraphCellType, out className, out tempCellTypeName);
                // A missing code class logs and returns without numbering this graph.
                getElementsRes = encodeSys.TryGetHemaEncodeElement(className, out codes);
                if (!getElementsRes || null == codes)
                {
                    LisRecorder.RecordInfo(Logger, "HL7LisObjectConvertor.AddHemaWbcgraphOBXSegments: getElementsRes = {0}", getElementsRes);
                    return;
                }

                byte[] graphData = frameImage.Value;
                if (null == graphData)
                {
                    LisRecorder.RecordInfo(Logger, "HL7LisObjectConvertor.AddHemaWbcgraphOBXSegments: null == graphData}");
                    return;
                }

                // Raised before use, so the first graph sent is numbered 1. The shared ref counter
                // continues across the caller's loop.
                graphIndex++;
                string graphIndexString = graphIndex.ToString();
                // This payload is labelled JPEG, unlike the BMP subtype used for histogram,
                // scatter and chromatogram images.
                string[] value = new string[] { string.Empty, StreamTypeImage, StreamSubTypeJpeg, StreamEncodingBase64, Convert.ToBase64String(graphData) };
                LisCodeElement graphCodeElement = codes[tempGraphDataName];
                // The graph index is attached to the base code element through
                // GenerateExtraIdNameVariant. Each image gets its own identifier, such as the
                // first graph using "1".
                LisCodeElement graphDataCodeEle = null == graphCodeElement ? null : graphCodeElement.GenerateExtraIdNameVariant(graphIndexString, graphIndexString);
                if (null != graphDataCodeEle)
                {
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeEd, graphDataCodeEle, value, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                LisCodeElement cellTypeCodeElement = codes[tempCellTypeName];
                LisCodeElement cellTypeCodeEle = null == cellTypeCodeElement ? null : cellTypeCodeElement.GenerateExtraIdNameVariant(graphIndexString, graphIndexString);
                if (null != cellTypeCodeEle)
                {
                    // The cell-type OBX shares the same index as its image, and is dropped when
                    // GraphCellType is empty.
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeST, cellTypeCodeEle, new string[] { hemaGraph.GraphCellType }, string.Empty, string.Empty, emptyValue, emptyValue, emptyUnit, emptyDate);
                }

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    // hemaGraph is non-null here, because the null case returns before the try is
                    // entered.
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.AddHemaWbcgraphOBXSegments:fail, hemaGraphCellType is {0}, msg is {1}, segments is {2}, obxSetID is {3}, getElementsRes is {4}, originalBaseCodes is {5}, isSuccess is {6}",
                        hemaGraph.GraphCellType,
                        msg,
                        segments,
                        obxSetID,
                        getElementsRes,
                        codes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// To deliver toObjectFunc.
        /// </summary>
        /// <param name="segments">the segments to be used to generate object</param>
        /// <returns>the decoding function</returns>
        private Func<IList<ILisMsgSegment>, object> GetsToObject(IList<ILisMsgSegment> segments)
        {
            if (null == segments)
            {
                throw new ArgumentNullException("segments");
            }

            int segCount = 0;
            ILisMsgSegment firstSegment = null;
            ILisMsgSegment msh = null;
            bool tryGetMsgTypeRes = false;
            bool tryGetProcessingIDRes = false;
            Func<IList<ILisMsgSegment>, object> retFunc = null;
            bool isSuccess = false;
            try
            {
                segCount = segments.Count;
                // The first segment must be MSH. An empty list, or another segment type first,
                // gives no decoder.
                firstSegment = (segCount <= 0) ? null : segments[ZeroIndex];
                msh = firstSegment as HL7Msh;
                if (null == msh)
                {
                    return null;
                }

                string[] msgType = null;
                string[] processingIDs = null;
                tryGetMsgTypeRes = (msh as HL7Msh).TryGetField((int)HL7Msh.Fields.MsgType, out msgType);
                // Both MSH-9 and MSH-11 must be readable, even for queries and responses, where
                // only MSH-9 decides.
                tryGetProcessingIDRes = (msh as HL7Msh).TryGetField((int)HL7Msh.Fields.ProcessingId, out processingIDs);
                if (!tryGetMsgTypeRes || !tryGetProcessingIDRes)
                {
                    return null;
                }
                
                // The message-type components are compared in order with the known pairs. For
                // example, MSH-9 ORU^R01 matches analyzerResultMsgType.
                if (CollectionAdditory.OrderedEquals(msgType, analyzerQueryMsgType))
                {
                    retFunc = ToObjectAnalyzerQuery;
                }
                else if (CollectionAdditory.OrderedEquals(msgType, analyzerResponseMsgType))
                {
                    retFunc = ToObjectAnalyzerResponse;
                }
                else if (CollectionAdditory.OrderedEquals(msgType, analyzerResultMsgType))
                {
                    // An ORU message splits on MSH-11: P routes to sample results and Q to QC
                    // results. Any other processing ID leaves no decoder, and the message is
                    // logged.
                    if (CollectionAdditory.OrderedEquals(processingIDs, new string[] { SampleMessageProcessingID }))
                    {
                        retFunc = ToObjectAnalyzerResult;
                    }
                    else if (CollectionAdditory.OrderedEquals(processingIDs, new string[] { QCMessageProcessingID }))
                    {
                        retFunc = ToObjectAnalyzerQCResult;
                    }
                }

                isSuccess = !(null == retFunc);
                return retFunc;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.GetToObject:fail, segments is {0}, segmentCount is {1}, firstSegment is {2}, msh is {3}, tryGetMsgTypeRes is {4}, tryGetProcessingIDRes is {5}, ret is {6}, isSuccess is {7}.",
                        segments,
                        segCount,
                        firstSegment,
                        msh,
                        tryGetMsgTypeRes,
                        tryGetProcessingIDRes,
                        retFunc,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Encode Obr segment to a LisMessage.
        /// </summary>
        /// <param name="msg">LisMessage that is to encode Obr segment.</param>
        /// <param name="sampleIDIndex">the index of sampleId of ORC segment</param>
        /// <param name="setID">ORC-1</param>
        /// <param name="serviceAtribute">HL7Obr.Fields.UniversalServiceID</param>
        /// <param name="analyzeInfo">AnalyseInfo object that used to encode.</param>
        /// <param name="sampleInfo">SampleInfo object that used to encode.</param>
        /// <param name="patientInfo">PatientInfo object that used to encode.</param>
        /// <param name="auditInfo">ReportAuditInfo object that used to encode.</param>
        /// <param name="expandInfo">SampleExpandInfo object that used to encode.</param>
        /// <returns>the encoded Obr segment</returns>
        private HL7Obr EncodeObr(LisMessage msg, int sampleIDIndex, int setID, string serviceAtribute, AnalyseInfo analyzeInfo, SampleInfo sampleInfo, PatientInfo patientInfo, ReportAuditInfo auditInfo, SampleExpandInfo expandInfo)
        {
            // Only expandInfo may be null. msg, analyzeInfo, sampleInfo, patientInfo and auditInfo
            // are used without checks and must be non-null.
            HL7Obr retObr = new HL7Obr(msg);
            retObr.AddField((int)HL7Obr.Fields.SetID, setID);
            // The sample ID goes to a field chosen by the caller: 2 for responses and 3 for
            // results. ParseObr reads the same indices.
            retObr.AddField(sampleIDIndex, sampleInfo.SampleID);
            // The universal service ID comes from encodeSys.Services for the given key, written as
            // id, name and system.
            retObr.AddField((int)HL7Obr.Fields.UniversalServiceID, EncodeElementToComponents(encodeSys.Services[serviceAtribute]));
            if (!string.IsNullOrEmpty(sampleInfo.EmergencyState))
            {
                // Priority is written only for a non-empty emergency state, converted by
                // ToProtocolEmergencyState.
                retObr.AddField((int)HL7Obr.Fields.Priority, ToProtocolEmergencyState(sampleInfo.EmergencyState));
            }

            if (null != sampleInfo.SampleTime)
            {
                retObr.AddField((int)HL7Obr.Fields.SampleTime, sampleInfo.SampleTime.Value);
            }

            if (null != analyzeInfo.AnalyseTime)
            {
                // AnalyseTime is written into the CollectVolume field, where ParseObr reads it
                // back.
                retObr.AddField((int)HL7Obr.Fields.CollectVolume, analyzeInfo.AnalyseTime.Value);
            }

            retObr.AddField((int)HL7Obr.Fields.Submiter, sampleInfo.Submiter);
            retObr.AddField((int)HL7Obr.Fields.Diagnosis, patientInfo.Diagnosis);
            if (null != sampleInfo.SubmissionTime)
            {
                retObr.AddField((int)HL7Obr.Fields.SubmissionTime, sampleInfo.SubmissionTime.Value);
            }

            if (null != auditInfo.AuditTime)
            {
                retObr.AddField((int)HL7Obr.Fields.AuditTime, auditInfo.AuditTime.Value);
            }

            // The specimen field always holds the constant HM.
            retObr.AddField((int)HL7Obr.Fields.SampleType, SampleTypeHM);
            if (null != expandInfo)
            {
                // The validation flag is written only when expandInfo exists, choosing between the
                // Validated and NotValidated texts.
                retObr.AddField((int)HL7Obr.Fields.ValidationFlags, expandInfo.IsValidated ? Validated : NotValidated);
            }

            retObr.AddField((int)HL7Obr.Fields.Auditer, auditInfo.Auditer);
            retObr.AddField((int)HL7Obr.Fields.Assist, analyzeInfo.Tester);
            return retObr;
        }

        private HL7Obr EncodeObr(LisMessage msg, int setID, string serviceAtribute, LisQCResult result)
        {
            if (null == msg)
            {
                throw new ArgumentNullException("msg");
            }

            if (null == result)
            {
                throw new ArgumentNullException("result");
            }

            HL7Obr retObr = new HL7Obr(msg);
            retObr.AddField((int)HL7Obr.Fields.SetID, setID);
            retObr.AddField((int)HL7Obr.Fields.OrderNumber, result.QualityInfo.FileNo);
            retObr.AddField((int)HL7Obr.Fields.UniversalServiceID, EncodeElementToComponents(encodeSys.Services[serviceAtribute]));
            QCResultInfo resultInfo = result.ResultInfo;
            // ResultInfo.TestTime must have a value. Reading Value on an empty nullable throws
            // InvalidOperationException.
            retObr.AddField((int)HL7Obr.Fields.CollectVolume, resultInfo.TestTime.Value);
            retObr.AddField((int)HL7Obr.Fields.SampleType, SampleTypeHM);
            retObr.AddField((int)HL7Obr.Fields.Assist, resultInfo.Tester);
            return retObr;
        }

        /// <summary>
        /// Parse values from Obx segment.
        /// </summary>
        /// <param name="obx">Obx segment.</param>
        /// <param name="id">ProtocolNameAttribute.</param>
        /// <param name="value">Obx segment value.</param>
        /// <param name="unit">Obx segment unit.</param>
        /// <param name="lower">low value.</param>
        /// <param name="upper">upper value.</param>
        /// <param name="flags">flags string array.</param>
        private void ParseOBX(HL7Obx obx, out string id, out string value, out string unit, out string lower, out string upper, out string[] flags)
        {
            if (null == obx)
            {
                throw new ArgumentNullException("obx");
            }

            // Outputs get defaults first, so every return path, including the unmatched one,
            // leaves them defined.
            id = string.Empty;
            value = string.Empty;
            unit = string.Empty;
            lower = string.Empty;
            upper = string.Empty;
            flags = new string[] { };
            string type = string.Empty;
            string[] typeComponents = null;
            string[] encodeComponents = null;
            string[] valueComponents = null;
            string[] unitComponents = null;
            string[] rangeComponents = null;
            string[] flagComponents = null;
            string[] userflagComponents = null;
            bool getTypeRes = false;
            bool getCodeRes = false;
            bool getValueRes = false;
            bool getUnitRes = false;
            bool getRangeRes = false;
            bool getFlagRes = false;
            bool getUserFlagRes = false;
            bool hasError = false;
            string code = string.Empty;
            string sys = string.Empty;

            try
            {
                getTypeRes = obx.TryGetField((int)HL7Obx.Fields.ValueType, out typeComponents);
                getCodeRes = obx.TryGetField((int)HL7Obx.Fields.ObserveIdentifier, out encodeComponents);
                getValueRes = obx.TryGetField((int)HL7Obx.Fields.ObserveValue, out valueComponents);
                getUnitRes = obx.TryGetField((int)HL7Obx.Fields.Units, out unitComponents);
                getRangeRes = obx.TryGetField((int)HL7Obx.Fields.RefRange, out rangeComponents);
                getFlagRes = obx.TryGetField((int)HL7Obx.Fields.AbnormalTags, out flagComponents);
                getUserFlagRes = obx.TryGetField((int)HL7Obx.Fields.UserDefinedAccessChecks, out userflagComponents);

                type = getTypeRes && null != typeComponents && typeComponents.Length > 0 ? typeComponents[0] : string.Empty;
                // The value uses the last component. An ED value such as { "", "Image", "BMP",
                // "Base64", data } yields the Base64 data, and a plain single value yields itself.
                value = getValueRes && null != valueComponents && valueComponents.Length > 0 ? valueComponents[valueComponents.Length - 1] : string.Empty;
                unit = getUnitRes && null != unitComponents && unitComponents.Length > 0 ? unitComponents[0] : string.Empty;
                if (getRangeRes && null != rangeComponents && rangeComponents.Length > 0)
                {
                    // Only the first range component is split, by GetsRanges, into lower and
                    // upper.
                    GetsRanges(rangeComponents[0], out lower, out upper);
                }

                string[] tmpFlags = new string[] { };
                if (getFlagRes && null != flagComponents && flagComponents.Length > 0)
                {
                    // Abnormal flags are split on '~', reversing the join in EncodeOBX.
                    tmpFlags = flagComponents[0].Split(new char[] { FlagsSeperator });
                }

                string[] userFlags = new string[] { };
                if (getUserFlagRes && null != userflagComponents && userflagComponents.Length > 0)
                {
                    userFlags = userflagComponents[0].Split(new char[] { FlagsSeperator });
                }

                // Union merges abnormal and user flags and drops duplicates. For example, { "H" }
                // and { "H", "X" } give { "H", "X" }.
                flags = tmpFlags.Union(userFlags).ToArray();

                // get sys and id
                code = getCodeRes && null != encodeComponents && encodeComponents.Length > 0 ? encodeComponents[0] : string.Empty;
                // The coding system is the third component. An identifier with fewer than three
                // components gets an empty system, which matches no code element that has a
                // system.
                sys = getCodeRes && null != encodeComponents && encodeComponents.Length > 2 ? encodeComponents[2] : string.Empty;

                // whether it is parameter
                string serviceAttribute = serviceAttributes.FirstOrDefault(a => IsEncodeMatch(encodeSys.Services[a], code, sys));
                // Groups are tried in a fixed order: services, common attributes, parameters,
                // alerts, histograms, scattergrams. The first match sets id and ends the method.
                if (null != serviceAttribute)
                {
                    id = serviceAttribute;
                    return;
                }

                string commonAttribute = commonAttributes.FirstOrDefault(a => IsEncodeMatch(encodeSys.Attributes[a], code, sys));
                if (null != commonAttribute)
                {
                    id = commonAttribute;
                    return;
                }

                // Parameter keys match only when OBX-2 is NM. A non-numeric OBX with a parameter
                // code falls through to the alert and graph groups.
                string paramAttribute = type == DataTypeNM ? paramAttributes.Keys.FirstOrDefault(a => IsEncodeMatch(encodeSys.Parameters[a], code, sys)) : null;
                if (null != paramAttribute)
                {
                    id = paramAttribute;
                    return;
                }

                string alertAttribute = alertAttributes.Keys.FirstOrDefault(a => IsEncodeMatch(encodeSys.Alerts[a], code, sys));
                if (null != alertAttribute)
                {
                    id = alertAttribute;
                    return;
                }

                string histAttribute = histAttributes.FirstOrDefault(a => IsEncodeMatch(GetHistCode(a), code, sys));
                if (null != histAttribute)
                {
                    id = histAttribute;
                    return;
                }

                string scatterAttribute = scatterAttributes.FirstOrDefault(a => IsEncodeMatch(GetScatterCode(a), code, sys));
                if (null != scatterAttribute)
                {
                    id = scatterAttribute;
                    return;
                }

                // No group matched: id stays empty and the OBX is logged. The caller's readers
                // then receive the empty id.
                hasError = true;
            }
            finally
            {
                if (hasError)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.ParseOBX:fail, obx is {0}, id is {1}, value is {2}, unit is {3}, lower is {4}, upper is {5}, flags is {6}, type is {7}, typeComponents is {8}, encodeComponents is {9}, valueComponents is {10}, unitComponents is {11}, rangeComponents is {12}, flagComponents is {13}, userflagComponents is {14}, getTypeRes is {15}, getCodeRes is {16}, getValueRes is {17}, getUnitRes is {18}, getRangeRes is {19}, getFlagRes is {20}, getUserFlagRes is {21}, code is {22}, sys is {23}, hasError is {24}.",
                        obx,
                        id,
                        value,
                        unit,
                        lower,
                        upper,
                        flags,
                        type,
                        typeComponents,
                        encodeComponents,
                        valueComponents,
                        unitComponents,
                        rangeComponents,
                        flagComponents,
                        userflagComponents,
                        getTypeRes,
                        getCodeRes,
                        getValueRes,
                        getUnitRes,
                        getRangeRes,
                        getFlagRes,
                        getUserFlagRes,
                        code,
                        sys,
                        hasError);
                }
            }
        }

        /// <summary>
        /// Decoding LisMessage to a Analyzer Result.
        /// </summary>
        /// <param name="segments">LisMessage that is to be decoded.</param>
        /// <returns>Return null if decoding fail, otherwise return Analyzer result.</returns>
        private object ToObjectAnalyzerResult(IList<ILisMsgSegment> segments)
        {
            // A null list throws. Missing individual segments only leave defaults.
            if (null == segments)
            {
                throw new ArgumentNullException("segments");
            }

            bool isSuccess = false;
            try
            {
                AnalyzerResult retResult = new AnalyzerResult();
                AnalyseInfo analyzeInfo = retResult.AnalyzeInfo;
                SampleInfo sampleInfo = retResult.SampleInfo;
                ReportObservationInfo observationInfo = retResult.ObservationInfo;
                PatientInfo patientInfo = retResult.PatientInfo;
                SampleExpandInfo expandInfo = retResult.SampleExpandInfo;
                // The first PID, PV1 and OBR are parsed. A missing one leaves defaults, because
                // each Parse method returns on null.
                ParsePid(segments.FirstOrDefault(s => s is HL7Pid) as HL7Pid, retResult.PatientInfo);
                ParsePv1(segments.FirstOrDefault(s => s is HL7PV1) as HL7PV1, retResult.PatientInfo);
                // The OBR sample ID is read from field 3, the index used when encoding results.
                ParseObr(segments.FirstOrDefault(s => s is HL7Obr) as HL7Obr, 3, retResult.AnalyzeInfo, retResult.SampleInfo, retResult.PatientInfo);
                // Alert bits are gathered across all OBX segments and applied to the result once
                // the loop is done.
                BitArray alerts = CreateAlertBitArray();
                Dictionary<string, string> graphData = new Dictionary<string, string>();
                IEnumerable<HL7Obx> obxes = segments.Where(s => s is HL7Obx).Select(s => s as HL7Obx);
                foreach (HL7Obx obx in obxes)
                {
                    string id = string.Empty;
                    string result = string.Empty;
                    string unit = string.Empty;
                    string lower = string.Empty;
                    string upper = string.Empty;
                    string[] flags = null;
                    ParseOBX(obx, out id, out result, out unit, out lower, out upper, out flags);
                    // Readers are tried in order, and the first to return true claims the OBX:
                    // common attributes, common OBX attributes such as age, area and specimen
                    // type, parameters, then alerts. An unclaimed OBX goes to ReadGraph, which
                    // collects graph pieces into graphData.
                    if (ReadCommonAttributes(analyzeInfo, sampleInfo, observationInfo, patientInfo, expandInfo, id, result)
                        || ReadCommonAttributeOBX(analyzeInfo, sampleInfo, patientInfo, id, result, unit)
                        || ReadParameterOBX(Logger, retResult.TestParameters, id, result, unit, lower, upper, flags)
                        || ReadAlert(alerts, id, result))
                    {
                        continue;
                    }
                    else if (!ReadGraph(graphData, id, result))
                    {
                        continue; 
                    }
                }

                SetAlerts(retResult.Alarms, alerts);
                // GraphData is built from all collected graph entries once every OBX has been
                // read.
                FillGraphData(Logger, graphData, analyzeInfo, retResult.GraphData);
                // The sample ID is passed through CorrectSampleId last, after OBR and OBX parsing
                // have set it.
                sampleInfo.SampleID = CorrectSampleId(sampleInfo.SampleID);
                isSuccess = true;
                return retResult;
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

        private object ToObjectAnalyzerQCResult(IList<ILisMsgSegment> segments)
        {
            if (null == segments)
            {
                throw new ArgumentNullException("segments");
            }

            bool isSuccess = false;
            try
            {
                LisQCResult retResult = new LisQCResult();
                Parameters parameters = new Parameters();
                // Decoded QC results are always given the blood-routine channel type.
                retResult.QualityInfo.InstrumentQCChannelType = InstrumentQCChannelType.BloodRoutine;
                ParseQCPid(segments.FirstOrDefault(s => s is HL7Pid) as HL7Pid, retResult.QualityInfo);
                ParseQCObr(segments.FirstOrDefault(s => s is HL7Obr) as HL7Obr, retResult);
                // Only LJ QC results get OBX parsing. Other QC types return the object with its
                // PID and OBR data but leave isSuccess false, so the finally block logs them.
                if (retResult.QualityInfo.QCType == QCType.LJ)
                {
                    IEnumerable<HL7Obx> obxs = segments.Where(s => s is HL7Obx).Select(s => s as HL7Obx);
                    foreach (HL7Obx obx in obxs)
                    {
                        string id = string.Empty;
                        string result = string.Empty;
                        string unit = string.Empty;
                        string lower = string.Empty;
                        string upper = string.Empty;
                        string[] flags = null;
                        ParseOBX(obx, out id, out result, out unit, out lower, out upper, out flags);
                        // QC common attributes are tried first. Any other OBX goes to the
                        // parameter reader, whose result does not affect the loop.
                        if (ReadQCCommonAttributes(retResult, id, result, obx))
                        {
                            continue;
                        }
                        else
                        {
                            ReadParameterOBX(Logger, parameters, id, result, unit, lower, upper, flags);
                            continue;
                        }
                    }

                    // Parameters are collected in a separate object and attached at the end.
                    retResult.ResultInfo.TestParameters = parameters;
                    isSuccess = true;
                }

                return retResult;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.ToObjectAnalyzerQCResult:fail, segments is {0}, isSuccess is {1}.",
                        segments,
                        isSuccess);
                }
            }
        }

        private object ToObjectAnalyzerResponse(IList<ILisMsgSegment> segments)
        {
            if (null == segments)
            {
                throw new ArgumentNullException("segments");
            }

            HL7Msh msh = null;
            HL7MsgAck msa = null;
            HL7Orc orc = null;
            bool getSampleIDRes = false;
            string[] sampleIDComponents = null;
            bool isSuccess = false;
            try
            {
                AnalyzerResponse response = new AnalyzerResponse();
                // A new local object passed to ReadCommonAttributes. It is not stored on the
                // response.
                SampleExpandInfo expandInfo = new SampleExpandInfo();
                msh = segments.FirstOrDefault(s => s is HL7Msh) as HL7Msh;
                msa = segments.FirstOrDefault(s => s is HL7MsgAck) as HL7MsgAck;
                // A response needs MSH and MSA. Without either, the result is null and the failure
                // is logged.
                if (null == msh || null == msa)
                {
                    return null;
                }

                // MSA-2 gives the control ID of the message being answered.
                response.AckCtrlID = msa.MsgId;
                string ackCode = msa.AckCode;
                // Maps the acknowledgement code: AA goes on to full parsing, AS and every other
                // code return early.
                switch (ackCode)
                {
                    case AckCodeAA:
                        response.IsOk = true;
                        break;
                    case AckCodeAS:
                        response.IsOk = true;
                        response.HasASResponse = true;
                        // AS returns at once with IsOk and HasASResponse set and no patient or
                        // sample data. isSuccess stays false, so the finally block records it.
                        return response;
                    default:
                        response.IsOk = false;
                        // Any code other than AA or AS is a rejection and returns with IsOk false.
                        // This path is also recorded by the finally block.
                        return response;
                }

                ParsePid(segments.FirstOrDefault(s => s is HL7Pid) as HL7Pid, response.PatientInfo);
                ParsePv1(segments.FirstOrDefault(s => s is HL7PV1) as HL7PV1, response.PatientInfo);
                orc = segments.FirstOrDefault(s => s is HL7Orc) as HL7Orc;
                if (null != orc)
                {
                    string sampleId = string.Empty;
                    ItemType projectType = ItemType.Blood;
                    // The sample ID comes from ORC-2, or from ORC-3 when ORC-2 is empty. The
                    // project type is set from ORC as well.
                    ParseOrc(orc, new int[] { 2, 3 }, out sampleId, out projectType);
                    response.SampleInfo.SampleID = sampleId;
                    response.SampleInfo.ItemType = projectType;
                }

                // The OBR sample ID is read from field 2, the index used when encoding responses.
                ParseObr(segments.FirstOrDefault(s => s is HL7Obr) as HL7Obr, 2, response.AnalyzeInfo, response.SampleInfo, response.PatientInfo);
                IEnumerable<HL7Obx> obxes = segments.Where(s => s is HL7Obx).Select(s => s as HL7Obx);
                foreach (HL7Obx obx in obxes)
                {
                    string id = string.Empty;
                    string result = string.Empty;
                    string unit = string.Empty;
                    string lower = string.Empty;
                    string upper = string.Empty;
                    string[] flags = null;
                    ParseOBX(obx, out id, out result, out unit, out lower, out upper, out flags);
                    AnalyseInfo analyzeInfo = response.AnalyzeInfo;
                    SampleInfo sampleInfo = response.SampleInfo;
                    ReportObservationInfo observationInfo = response.ObservationInfo;
                    PatientInfo patientInfo = response.PatientInfo;
                    // Common attributes are tried first. Anything else goes to
                    // ReadCommonAttributeOBX, whose result does not affect the loop.
                    if (ReadCommonAttributes(analyzeInfo, sampleInfo, observationInfo, patientInfo, expandInfo, id, result))
                    {
                        continue;
                    }
                    else
                    {
                        ReadCommonAttributeOBX(analyzeInfo, sampleInfo, patientInfo, id, result, unit);
                        continue;
                    }
                }

                isSuccess = true;
                return response;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.ToObjectAnalyzerResponse:fail, segments is {0}, msh is {1}, msa is {2}, orc is {3}, getSampleIDRes is {4}, sampleIDComponents is {5}, isSuccess is {6}.",
                        segments,
                        msh,
                        msa,
                        orc,
                        getSampleIDRes,
                        sampleIDComponents,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Converts an integer to a byte value.
        /// </summary>
        /// <param name="i">interge to convert.</param>
        /// <returns> byte value converted.</returns>
        private static byte ToByte(int i)
        {
            // The narrowing cast keeps the low 8 bits in an unchecked context. For example, 300
            // becomes 44 and -1 becomes 255.
            return (byte)i;
        }
    }
}
