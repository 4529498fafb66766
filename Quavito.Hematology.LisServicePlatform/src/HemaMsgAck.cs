/*
 * Models the MSA acknowledgement segment that HemaLisMessage reads from the second segment of
 * ORR^O02 and ACK^R01 messages. Acknowledgement code, control ID and error code are fields 1, 2
 * and 6. Each is read as its first component through TryGetField and written with AddField, and
 * ToStrSegment rebuilds the delimited line from Content in field order.
 */
using Quavito.Hematology.Utility;
using System.Collections.Generic;
using System.Text;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 消息确认段，MSA。
    /// </summary>
    public class HemaMsgAck : LisMsgSegBase
    {
        private const int AckCodeIndex = 1;
        private const int MsgIdIndex = 2;

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="owner">所属的对象。</param>
        public HemaMsgAck(LisMessage owner)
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
        public string MsgId
        {
            get
            {
                string[] components = null;
                // Unlike the other getters, this one also checks that at least one component came
                // back, returning string.Empty otherwise.
                if (this.TryGetField(MsgIdIndex, out components) && components.Length > 0)
                {
                    return components[0];
                }
                return string.Empty;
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
            // No text is produced when field 1 is absent or empty, or when field 2 is absent. An
            // empty field 2 is only logged, and building continues.
            if (!this.Content.TryGetValue(AckCodeIndex, out field))
            {
                LisRecorder.RecordInfo(this.InternalLogger, "HemaMsgAck don't have AckCode");
                return string.Empty;
            }

            if (string.IsNullOrEmpty(field))
            {
                LisRecorder.RecordInfo(this.InternalLogger, "HemaMsgAck.AckCode is Empty");
                return string.Empty;
            }

            if (!this.Content.TryGetValue(MsgIdIndex, out field))
            {
                LisRecorder.RecordInfo(this.InternalLogger, "HemaMsgAck don't have MsgId");
                return string.Empty;
            }

            if (string.IsNullOrEmpty(field))
            {
                LisRecorder.RecordInfo(this.InternalLogger, "HemaMsgAck.MsgId is Empty");
            }

            var segment = new StringBuilder();
            segment.Append(this.SegType);

            // zeroIndexCode is the next field number due, and missing numbers are filled with bare
            // field separators. Example: keys 1, 2 and 4 holding AA, 7 and Z give MSA|AA|7, then
            // one padding separator for field 3 before |Z, yielding MSA|AA|7||Z.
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
            // The owner's segment separator (a carriage return for HemaLisMessage) terminates the
            // line after RemoveEmpty runs.
            segment.Append(this.Owner.SegSeparator);

            return segment.ToString();
        }
    }
}
