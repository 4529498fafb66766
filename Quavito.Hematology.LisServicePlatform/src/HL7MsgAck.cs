/*
 * Models an MSA acknowledgement segment whose control ID (field 2) is read and written as an int,
 * while the acknowledgement code (field 1) and error code (field 6) are strings. Each property
 * goes through the base segment's TryGetField and AddField. ToStrSegment turns the entries stored
 * in Content back into one delimited line, using the owning message's separators.
 */
using Quavito.Hematology.Utility;
using System.Collections.Generic;
using System.Text;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 消息确认段，MSA（控制ID为整数）。
    /// </summary>
    public class HL7MsgAck : LisMsgSegBase
    {
        /// <summary>
        /// Field numbers count from 1 after the segment type, so index 1 is the first value written
        /// after "MSA" and a field separator.
        /// </summary>
        private const int AckCodeIndex = 1;
        private const int MsgIdIndex = 2;

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="owner">所属的对象。</param>
        public HL7MsgAck(LisMessage owner)
            : base(owner, "MSA")
        {
        }

        /// <summary>
        /// 应答码 / PHC
        /// </summary>
        public string AckCode
        {
            get
            {
                string[] components = null;
                if (this.TryGetField(AckCodeIndex, out components))
                {
                    // Only the first component of the field is returned, and any further
                    // components are ignored.
                    return components[0];
                }
                return string.Empty;
            }
            set
            {
                this.AddField(AckCodeIndex, value);
            }
        }

        /// <summary>
        /// 控制ID(MSA-2)
        /// </summary>
        public int MsgId
        {
            get
            {
                // Whatever TryGetField leaves in msgId is returned, whether it succeeds or not; -1
                // is only the starting value.
                int msgId = -1;
                if (this.TryGetField(MsgIdIndex, out msgId))
                {
                    return msgId;
                }
                return msgId;
            }
            set
            {
                this.AddField(MsgIdIndex, value);
            }
        }

        /// <summary>
        /// 错误码(MSA-6)
        /// </summary>
        public string ErrorCode
        {
            get
            {
                string[] components = null;
                if (this.TryGetField(6, out components))
                {
                    return components[0];
                }
                return string.Empty;
            }
            set
            {
                this.AddField(6, value);
            }
        }

        /// <summary>
        /// 实现LisMsgSegBase.ToStrSegment
        /// </summary>
        public override string ToStrSegment()
        {
            string field = null;
            // No text is produced when field 1 is missing or empty, or when field 2 is missing. An
            // empty field 2 is only logged, and the line is still built.
            if (!this.Content.TryGetValue(AckCodeIndex, out field))
            {
                LisRecorder.RecordInfo(this.InternalLogger, "HL7MsgAck don't have AckCode");
                return string.Empty;
            }

            if (string.IsNullOrEmpty(field))
            {
                LisRecorder.RecordInfo(this.InternalLogger, "HL7MsgAck.AckCode is Empty");
                return string.Empty;
            }

            if (!this.Content.TryGetValue(MsgIdIndex, out field))
            {
                LisRecorder.RecordInfo(this.InternalLogger, "HL7MsgAck don't have MsgId");
                return string.Empty;
            }

            if (string.IsNullOrEmpty(field))
            {
                LisRecorder.RecordInfo(this.InternalLogger, "HL7MsgAck.MsgId is Empty");
            }

            var segment = new StringBuilder();
            segment.Append(this.SegType);

            // Keys are walked in ascending order while zeroIndexCode tracks the next field number
            // due, so gaps become empty fields. Example: keys 1, 2 and 6 holding AA, 12 and E
            // first give MSA|AA|12. Three separators then pad fields 3 to 5 before |E, yielding
            // MSA|AA|12||||E. A key below 1 never matches and is skipped.
            var indexSet = new SortedSet<int>(this.Content.Keys);
            var zeroIndexCode = 1;
            foreach (var index in indexSet)
            {
                for (; zeroIndexCode < index; zeroIndexCode++)
                {
                    segment.Append(this.Owner.FieldSeparator);
                }

                if (index == zeroIndexCode)
                {
                    zeroIndexCode++;
                    segment.AppendFormat("{0}{1}", this.Owner.FieldSeparator, this.Content[index]);
                }
            }

            this.RemoveEmpty(segment);
            // The owner's segment separator ends the built line, after RemoveEmpty has processed
            // the builder.
            segment.Append(this.Owner.SegSeparator);

            return segment.ToString();
        }
    }
}
