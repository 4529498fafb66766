/*
 * Holds an HL7 message as a list of segment strings and derives its header attributes from them.
 * TryUpdateAttribute parses the first segment as MSH and checks its encoding characters against
 * the separators fixed in the constructor. It then records the control ID and message type, and
 * for ORR^O02 and ACK^R01 also reads the second segment as MSA to fill AckCode, ErrorCode and the
 * acknowledged control ID. Segment text becomes typed segments through HemaSegTypes, and one
 * static escape table serves every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// HL7的数据载体。
    /// </summary>
    public class HemaLisMessage : LisMessage
    {
        /// <summary>
        /// Backing field for SubcomponentSeperator; the constructor sets it to '&amp;', and HemaMsh
        /// writes it as the fourth encoding character.
        /// </summary>
        private char subcomponentSeperator;

        #region 构造
        /// <summary>
        /// 构造函数。
        /// <remarks>
        /// 1、初始内容数量为0。
        /// 2、协议类型为HL7，segSeperator为'\r'，MSH（3）为'|'，MSH（4，2）为'^'。
        /// </remarks>
        /// </summary>
        /// <param name="srcLogger">关联的日志接口对象。</param>
        public HemaLisMessage(ILisLogger srcLogger)
            : base(srcLogger)
        {
            //0基
            this.FieldBaseIndex = 0;

            //HL7是传字符串的
            this.Protocol = LisProtocol.HL7;

            // HemaMsh.TryUpdate rejects a header segment that does not end with this character, so
            // it also marks segment ends in parsed text.
            this.SegSeparator = '\r';

            this.FieldSeparator = '|';
            this.ComponentSeparator = '^';
            this.SubcomponentSeperator = '&';
            this.RepeatSeparator = '~';
            this.EscapeSeparator = '\\';
        }
        #endregion

        #region 属性

        /// <summary>
        /// 访问属性SubcomponentSeperator。
        /// <remarks>该属性已可访问。</remarks>
        /// </summary>
        public char SubcomponentSeperator
        {
            get { return this.subcomponentSeperator; }
            internal set { this.subcomponentSeperator = value; }
        }

        /// <summary>
        /// 访问属性AckCode。
        /// <remarks>该属性只在MSA时有效，且只获取。</remarks>
        /// </summary>
        internal string AckCode
        {
            get;
            private set;
        }

        /// <summary>
        /// 访问属性ErrorCode。
        /// <remarks>该属性只在ERR时有效，且只获取。</remarks>
        /// </summary>
        internal string ErrorCode
        {
            get;
            private set;
        }

        /// <summary>
        /// 访问属性IsAccepted。
        /// </summary>
        internal bool IsAccepted
        {
            get
            {
                // True only when TryUpdateAttribute took AA from the MSA segment. For message
                // types that skip MSA parsing, AckCode is not assigned there and stays null on a
                // fresh instance, so IsAccepted and IsRejected are both false.
                return this.AckCode == "AA";
            }
        }

        /// <summary>
        /// 访问属性IsRejected。
        /// </summary>
        public bool IsRejected
        {
            get
            {
                return this.AckCode == "AR";
            }
        }

        /// <summary>
        /// 访问属性MsgContentType。
        /// </summary>
        public string MsgContentType
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取 EscapeMap。
        /// </summary>
        protected override SortedList<char, string> EscapeMap
        {
            get
            {
                // The table is built once by Init and the same instance is returned for every
                // message, so a change to it would change escaping for all messages.
                return HemaLisMessage.escapeCharMaps;
            }
        }

        #endregion

        #region LisMessage members

        public override bool CheckSegment(string segment)
        {
            if (string.IsNullOrEmpty(segment))
            {
                return false;
            }

            ILisMsgSegment localSeg = null;
            // Parsing into a discarded segment is the whole check: the text is valid exactly when
            // TrySegParse accepts it.
            return this.TrySegParse(segment, out localSeg);
        }

        /// <summary>
        /// 检查段是否是有效的段。
        /// </summary>
        /// <param name="segment">栓查对象段。</param>
        /// <returns>是否检查通过。</returns>
        public override bool CheckSegment(ILisMsgSegment segment)
        {
            //为空对象。
            if (segment == null)
            {
                return false;
            }

            //所属对象不匹配。
            if (!object.ReferenceEquals(segment.Owner, this))
            {
                return false;
            }

            //段类型存在。
            return HemaSegTypes.Contains(segment.SegType);
        }

        public override bool TrySegParse(string strSegment, out ILisMsgSegment segment)
        {
            segment = null;

            if (string.IsNullOrEmpty(strSegment))
            {
                LisRecorder.RecordInfo(this.internalLogger, "TrySegParse.strSegment is empty or null");
                return false;
            }

            // A result of 0 (leading separator) is rejected along with -1, so the segment type is
            // never empty; for "PID|1|x" the type is "PID".
            int fieldSplitColumn = strSegment.IndexOf(this.FieldSeparator);
            if (fieldSplitColumn <= 0)
            {
                LisRecorder.RecordInfo(this.internalLogger, "TrySegParse.strSegment don't contain FieldSeperator");
                return false;
            }

            ILisMsgSegment localSeg = null;
            string segType = strSegment.Substring(0, fieldSplitColumn);
            // HemaSegTypes decides which segment types exist and creates one, with this message
            // passed as owner; an unknown type ends parsing here.
            if (!HemaSegTypes.TryGetSeg(segType, this, out localSeg))
            {
                LisRecorder.RecordInfo(this.internalLogger, "TrySegParse.strSegment: Hema don't contain segment of the '{0}'", segType);
                return false;
            }

            if (!localSeg.TryUpdate(strSegment))
            {
                return false;
            }

            segment = localSeg;
            return true;
        }

        /// <summary>
        /// 实现LisMessage.OnCreateSegment。
        /// </summary>
        protected override ILisMsgSegment OnCreateSegment(string segType)
        {
            ILisMsgSegment logicSeg = null;
            // The Boolean result is ignored; whatever TryGetSeg writes to logicSeg is returned, so
            // callers get no separate failure signal.
            HemaSegTypes.TryGetSeg(segType, this, out logicSeg);
            return logicSeg;
        }

        /// <summary>
        /// 实现LisMessage.TryUpdateAttribute。
        /// </summary>
        protected override bool TryUpdateAttribute()
        {
            if (this.Content == null)
            {
                LisRecorder.RecordInfo(this.internalLogger, "HemaMessage.tcontent is null");
                return false;
            }

            // Two segments are required even for message types that never read the second one.
            if (this.Content.Count < 2)
            {
                LisRecorder.RecordInfo(this.internalLogger, "HemaMessage.tcontent.Count < 2");
                return false;
            }

            //append separator in the lastSegment, and cache the message
            var lastSegment = this.Content[this.Content.Count - 1];
            // If the last cached segment lacks a trailing segment separator, one is appended and
            // written back into Content. Last() comes from LINQ.
            if (!string.IsNullOrEmpty(lastSegment) && lastSegment.Last() != this.SegSeparator)
            {
                this.Content[this.Content.Count - 1] = lastSegment + this.SegSeparator;
            }

            //parser the MSH in content[0];
            HemaMsh msh = new HemaMsh(this);
            // Only Content[0] is parsed as MSH, and HemaMsh.TryUpdate needs it to end with the
            // segment separator already, since only the last segment is patched above.
            if (!msh.TryUpdate(this.Content[0]))
            {
                return false;
            }

            if (!msh.CheckSeparators())
            {
                return false;
            }

            // MSH-10 is stored first; for acknowledgement types it is replaced below by the MSA
            // control ID.
            this.MsgId = msh.MsgId;

            string msgType = null;
            if (!msh.TryGetMsgType(out msgType) || string.IsNullOrEmpty(msgType))
            {
                LisRecorder.RecordInfo(this.internalLogger, "HemaMessage.msgtype is empty");
                return false;
            }

            this.MsgContentType = msgType;

            //parser the MSA/ERR segment
            bool needParserSecondSegment = false;

            //compute the LisMsgType
            this.MsgType = LisMsgType.None;
            // Matching uses exact ordinal string equality on the whole value including the '^'
            // component separator. Any other text, such as one with extra trailing components,
            // falls to default and leaves MsgType at None.
            switch (msgType)
            {
                case "ORU^R01":
                    this.MsgType = LisMsgType.Evt;
                    break;
                case "QRY^R02":
                case "ORM^O01":
                    this.MsgType = LisMsgType.Cmd;
                    break;
                case "ORR^O02":
                    this.MsgType = LisMsgType.Ack;
                    needParserSecondSegment = true;
                    break;
                case "ACK^R01":
                    needParserSecondSegment = true;
                    break;
                default:
                    break;
            }

            //don't need to parser second segment
            if (!needParserSecondSegment)
            {
                return true;
            }

            //parser the second Segment
            HemaMsgAck sendAckSeg = new HemaMsgAck(this);
            // Content[1] is parsed as the MSA segment with no type check here, and a parse failure
            // fails the whole update.
            if (!sendAckSeg.TryUpdate(this.Content[1]))
            {
                return false;
            }

            //set attribute members
            this.MsgId = sendAckSeg.MsgId;
            this.AckCode = sendAckSeg.AckCode;
            this.ErrorCode = sendAckSeg.ErrorCode;

            return true;
        }

        public string MsgId { get; internal set; }

        #endregion 

        private static SortedList<char, string> Init()
        {
            var goup2EscapeMap = new SortedList<char, string>();

            // Adding chars to a string yields the pattern \{0}\, so each entry maps a delimiter to
            // its HL7 escape sequence, for example '|' to \F\ and carriage return to \.br\. Keys
            // are literal characters, not read from an instance's separator properties.
            var sepFormat = '\\' + "{0}" + '\\';
            goup2EscapeMap.Add('|', string.Format(sepFormat, "F"));
            goup2EscapeMap.Add('^', string.Format(sepFormat, "S"));
            goup2EscapeMap.Add('&', string.Format(sepFormat, "T"));
            goup2EscapeMap.Add('~', string.Format(sepFormat, "R"));
            goup2EscapeMap.Add('\\', string.Format(sepFormat, "E"));
            goup2EscapeMap.Add('\r', string.Format(sepFormat, ".br"));

            return goup2EscapeMap;
        }

        private static SortedList<char, string> escapeCharMaps = Init();
    }
}
