/*
 * Implements the HL7 form of an LIS message and the HL7 segment types it uses. LisHL7Message sets
 * the HL7 separators and parses single segment strings into typed segment objects. It reads the
 * MSH, and for acknowledgements the second segment, to fill message id, content type and message
 * type. Acknowledgement matching compares message ids, then checks the content type expected for a
 * command or an event. The segment classes number the fields they use, and HL7Orc builds its own
 * string form with empty fields padded in.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// HL7标准的Message类
    /// </summary>
    public class LisHL7Message : LisMessage
    {
        private char subcomponentSeperator;

        public LisHL7Message(ILisLogger srcLogger)
            : base(srcLogger)
        {
            this.FieldBaseIndex = 0;
            this.Protocol = LisProtocol.HL7;

            this.SegSeparator = '\r';
            this.FieldSeparator = '|';
            this.ComponentSeparator = '^';
            this.SubcomponentSeperator = '&';
            this.RepeatSeparator = '~';
            this.EscapeSeparator = '\\';
        }

        public char SubcomponentSeperator
        {
            get
            {
                return this.subcomponentSeperator;
            }
            internal set
            {
                this.subcomponentSeperator = value;
            }
        }

        /// <summary>
        /// Set only by the acknowledgement branch of TryUpdateAttribute. Before such a parse it is
        /// null, so IsAccepted and IsRejected are both false.
        /// </summary>
        internal string AckCode
        {
            get;
            private set;
        }

        internal string ErrorCode
        {
            get;
            private set;
        }

        /// <summary>
        /// "AA" and "AR" are the HL7 accept and reject codes; any other code, such as "AE", makes
        /// both properties false.
        /// </summary>
        internal bool IsAccepted
        {
            get
            {
                return this.AckCode == "AA";
            }

        }

        public bool IsRejected
        {
            get
            {
                return this.AckCode == "AR";
            }
        }

        public string MsgContentType
        {
            get;
            private set;
        }

        protected override SortedList<char, string> EscapeMap
        {
            get
            {
                return escapeCharMaps;
            }
        }

        /// <summary>
        /// 检查是否有效的HL7 Message字符串
        /// </summary>
        /// <param name="segment">HL7 Message字符串</param>
        /// <returns>传入HL7 MSG字符串是否有效</returns>
        public override bool CheckSegment(string segment)
        {
            // The string is treated as one segment. It is valid only if TrySegParse can turn it
            // into a known segment type.
            if (string.IsNullOrEmpty(segment))
            {
                return false;
            }

            ILisMsgSegment seg;
            return this.TrySegParse(segment, out seg);
        }

        /// <summary>
        /// 检查MSG段是否为HL7的有效段。
        /// </summary>
        /// <param name="segment">MSG段</param>
        /// <returns>是否为HL7的有效段</returns>
        public override bool CheckSegment(ILisMsgSegment segment)
        {
            if (segment == null)
            {
                return false;
            }

            // A segment created for another message instance is rejected even when its type is a
            // known HL7 type.
            if (segment.Owner != this)
            {
                return false;
            }

            return HL7SegTypes.Contains(segment.SegType);
        }

        /// <summary>
        /// 分析的Msg的段，成功返回true，并将段的类型和内容赋值Segment参数。不成功返回false。
        /// </summary>
        /// <param name="strSegment">Msg段的字符串</param>
        /// <param name="segment">是否为HL7的有效段</param>
        /// <returns>分析的Msg的段是否成功</returns>
        public override bool TrySegParse(string strSegment, out ILisMsgSegment segment)
        {
            segment = null;
            if (string.IsNullOrEmpty(strSegment))
            {
                LisRecorder.RecordInfo(this.internalLogger, "TrySegParse.strSegment is empty or null");
                return false;
            }

            // The segment type is the text before the first field separator: "PID|1||42" gives
            // "PID". Index -1 (no separator) and 0 (empty type) are both rejected.
            int seperatorIndex = strSegment.IndexOf(this.FieldSeparator);
            if (seperatorIndex <= 0)
            {
                LisRecorder.RecordInfo(this.internalLogger, "TrySegParse.strSegment don't contain FieldSeperator");
                return false;
            }

            ILisMsgSegment temp = null;
            var segType = strSegment.Substring(0, seperatorIndex);
            if (!HL7SegTypes.TryGetSeg(segType, this, out temp))
            {
                LisRecorder.RecordInfo(this.internalLogger, "TrySegParse.strSegment: HL7 don't contain segment of the '{0}'", segType);
                return false;
            }

            // The typed segment then parses the full string; on failure the out value stays null.
            if (!temp.TryUpdate(strSegment))
            {
                return false;
            }

            segment = temp;
            return true;
        }

        internal override bool IsConfirmMsg(LisHL7Message ackmsg)
        {
            if (ackmsg == null)
            {
                return false;
            }

            // Ids are compared before this message's attributes are refreshed, so MsgId must
            // already be set on the sent message.
            if (ackmsg.MsgId != this.MsgId)
            {
                LisRecorder.RecordInfo(this.internalLogger, "IsConfirmMsg.MsgId is not equal.");
                return false;
            }

            // Refreshes MsgType from Content before the expected reply is chosen; its return value
            // is not checked.
            this.TryUpdateAttribute();
            // A command must be answered by ORR^O02 and an event by ACK^R01. For any other MsgType
            // no reply confirms.
            switch (this.MsgType)
            {
                case LisMsgType.Cmd:
                    return ackmsg.MsgContentType == "ORR^O02";
                case LisMsgType.Evt:
                    return ackmsg.MsgContentType == "ACK^R01";
                default:
                    LisRecorder.RecordInfo(this.internalLogger, "IsConfirmMsg.MsgContentType is invalid.");
                    return false;
            }
        }

        protected override ILisMsgSegment OnCreateSegment(string segType)
        {
            ILisMsgSegment segment = null;
            HL7SegTypes.TryGetSeg(segType, this, out segment);
            return segment;
        }

        protected override bool TryUpdateAttribute()
        {
            if (this.Content == null)
            {
                LisRecorder.RecordInfo(this.internalLogger, "HL7Message.tcontent is null");
                return false;
            }

            // At least two lines are needed because an acknowledgement is read from Content[1];
            // messages that are not acknowledgements must meet this minimum too.
            if (this.Content.Count < 2)
            {
                LisRecorder.RecordInfo(this.internalLogger, "HL7Message.tcontent.Count < 2");
                return false;
            }

            // 结尾不是SegSeparator自动添加结尾符
            var last = this.Content[this.Content.Count - 1];
            // Makes the last line end with the segment separator, so "MSA|AA|7" gains a trailing
            // carriage return. An empty last line is left as it is.
            if (!string.IsNullOrEmpty(last) && last.Last() != this.SegSeparator)
            {
                this.Content[this.Content.Count - 1] = last + this.SegSeparator;
            }

            // msh分析
            HL7Msh msh = new HL7Msh(this);
            if (!msh.TryUpdate(this.Content[0]))
            {
                return false;
            }
            if (!msh.CheckSeparators())
            {
                return false;
            }

            // 设置messageid
            this.MsgId = msh.MsgId;

            string tmsgtype = null;
            // 设置ContentType
            if (!msh.TryGetMsgType(out tmsgtype) || string.IsNullOrEmpty(tmsgtype))
            {
                LisRecorder.RecordInfo(this.internalLogger, "HL7Message.msgtype is empty");
                return false;
            }

            this.MsgContentType = tmsgtype;

            bool isack = false;
            // 设置messagetype
            this.MsgType = LisMsgType.None;
            // ORU^R01 marks an event, ORM^O01 a command and ORR^O02 an order acknowledgement.
            // ACK^R01 is parsed as an acknowledgement but keeps MsgType None. Any other type also
            // stays None and returns true without ack parsing.
            switch (tmsgtype)
            {
                case "ORU^R01":
                    this.MsgType = LisMsgType.Evt;
                    break;
                case "ORM^O01":
                    this.MsgType = LisMsgType.Cmd;
                    break;
                case "ORR^O02":
                    this.MsgType = LisMsgType.Ack;
                    isack = true;
                    break;
                case "ACK^R01":
                    isack = true;
                    break;
            }

            if (!isack)
            {
                return true;
            }

            // ack
            HL7MsgAck tmpack = new HL7MsgAck(this);
            if (!tmpack.TryUpdate(this.Content[1]))
            {
                return false;
            }

            // 设置messageid
            this.MsgId = tmpack.MsgId;
            this.AckCode = tmpack.AckCode;
            this.ErrorCode = tmpack.ErrorCode;

            return true;
        }

        /// <summary>
        /// Maps each delimiter to its HL7 escape sequence: '|' to \F\, '^' to \S\, '&amp;' to \T\,
        /// '~' to \R\, '\' to \E\ and carriage return to \.br\.
        /// </summary>
        private static SortedList<char, string> Init()
        {
            var result = new SortedList<char, string>();
            var registerFormat = '\\' + "{0}" + '\\';
            result.Add('|', string.Format(registerFormat, "F"));
            result.Add('^', string.Format(registerFormat, "S"));
            result.Add('&', string.Format(registerFormat, "T"));
            result.Add('~', string.Format(registerFormat, "R"));
            result.Add('\\', string.Format(registerFormat, "E"));
            result.Add('\r', string.Format(registerFormat, ".br"));
            return result;
        }

        /// <summary>
        /// Built once during type initialization; every HL7 message returns this same map from
        /// EscapeMap.
        /// </summary>
        private static SortedList<char, string> escapeCharMaps = Init();
    }


    public class HL7NTE : LisMsgSegBase
    {
        public HL7NTE(LisMessage owner)
            : base(owner, "NTE")
        {
        }
        /// <summary>
        /// NTE field numbers (HL7 2.3.1); field i is stored under key i.
        /// </summary>
        public enum Fields
        {
            SetID = 1,
            SourceOfComment = 2,
            Comment = 3,
            CommentType = 4,
        }
    }

    public class HL7Obr : LisMsgSegBase
    {
        public HL7Obr(LisMessage owner)
            : base(owner, "OBR")
        {
        }
        /// <summary>
        /// OBR field numbers (HL7 2.3.1); field i is stored under key i.
        /// </summary>
        public enum Fields
        {
            SetID = 1,
            OrderNumber = 2,
            UniversalServiceID = 4,
            Priority = 5,
            SampleTime = 7,
            CollectVolume = 9,
            Diagnosis = 13,
            SubmissionTime = 14,
            Submiter = 16,
            ValidationFlags = 20,
            AuditTime = 22,
            SampleType = 24,
            Auditer = 32,
            Assist = 33,
        }
    }

    public class HL7Obx : LisMsgSegBase
    {
        public HL7Obx(LisMessage owner)
            : base(owner, "OBX")
        {
        }
        /// <summary>
        /// OBX field numbers (HL7 2.3.1); field i is stored under key i.
        /// </summary>
        public enum Fields
        {
            ValueType = 2,
            ObserveIdentifier = 3,
            ObserveValue = 5,
            Units = 6,
            RefRange = 7,
            AbnormalTags = 8,
            ObservResultStatus = 11,
            UserDefinedAccessChecks = 13,
            ReviewDateTime = 14,
            ResponsibleObserver = 16,
        }
    }

    public class HL7Orc : LisMsgSegBase
    {
        public HL7Orc(LisMessage owner)
            : base(owner, "ORC")
        {
        }
        /// <summary>
        /// ORC field numbers (HL7 2.3.1); field i is stored under key i. LocalField1 and
        /// LocalField2 follow the 19 standard fields.
        /// </summary>
        public enum Fields
        {
            OrderCtrlID = 1,
            ProjectType = 4,
            OrderStatus = 5,
            OrderControlCodeReason = 16,
            LocalField1 = 20,
            LocalField2 = 21,
        }

        /// <summary>
        /// Writes fields in ascending key order and pads gaps with empty fields. Keys 1 and 4
        /// holding "NW" and "X" give "ORC|NW|||X" before RemoveEmpty, and then the segment
        /// separator is appended. Keys below 1 never equal lastindex, so they are skipped.
        /// </summary>
        public override string ToStrSegment()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.SegType);
            SortedSet<int> indexes = new SortedSet<int>(this.Content.Keys);
            int lastindex = 1;
            foreach (int index in indexes)
            {
                // Emits one separator for each missing field between the last field written and
                // this one.
                for (; lastindex < index; ++lastindex)
                {
                    sb.Append(this.Owner.FieldSeparator);
                }

                if (index == lastindex)
                {
                    ++lastindex;
                    sb.AppendFormat("{0}{1}", this.Owner.FieldSeparator, this.Content[index]);
                }
            }

            RemoveEmpty(sb);
            sb.Append(this.Owner.SegSeparator);
            return sb.ToString();
        }
    }

    public class HL7Pid : LisMsgSegBase
    {
        public HL7Pid(LisMessage owner)
            : base(owner, "PID")
        {
        }
        /// <summary>
        /// PID field numbers (HL7 2.3.1); field i is stored under key i.
        /// </summary>
        public enum Fields
        {
            SetID = 1,
            PatientID = 3,
            PatientName = 5,
            BirthDate = 7,
            Sex = 8,
        }
    }

    public class HL7PV1 : LisMsgSegBase
    {
        public HL7PV1(LisMessage owner)
            : base(owner, "PV1")
        {
        }
        /// <summary>
        /// PV1 field numbers (HL7 2.3.1); field i is stored under key i.
        /// </summary>
        public enum Fields
        {
            SetID = 1,
            PatientType = 2,
            AssignedPatientLocation = 3,
            ChargeType = 20,
        }
    }

}
