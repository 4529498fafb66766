/*
 * Models the MSH header segment, whose first two fields are the delimiters themselves: Content[1]
 * holds the field separator and Content[2] the four encoding characters. The constructor seeds
 * both from the owning HemaLisMessage, and TryUpdate rebuilds them and the other fields from
 * incoming text. CheckSeparators then compares the parsed delimiters with the owner's. Every
 * AddField and AddFixedField override refuses indexes up to 2, so those entries change only
 * through the constructor or TryUpdate, which write Content directly. ToStrSegment writes the
 * delimiters right after the segment type and the other fields from index 3 on.
 */
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Text;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 消息头段，MSH。
    /// </summary>
    public class HemaMsh : LisMsgSegBase
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="owner">所属的对象。</param>
        public HemaMsh(LisMessage owner)
            : base(owner, "MSH")
        {
            // A non-null owner of another type also raises ArgumentNullException, because the
            // result of the cast is what gets tested.
            var lisMsg = owner as HemaLisMessage;
            if (lisMsg == null)
            {
                throw new ArgumentNullException("owner");
            }

            this.Content[1] = new string(lisMsg.FieldSeparator, 1);
            // Order matters: component, repeat, escape, subcomponent, giving "^~\&" with the
            // default separators. CheckSeparators reads the parsed value by these same positions.
            this.Content[2] = new string(new char[] { lisMsg.ComponentSeparator, lisMsg.RepeatSeparator, lisMsg.EscapeSeparator, lisMsg.SubcomponentSeperator });
        }

        /// <summary>
        /// 分隔符(MSH-1、MSH-2)
        /// </summary>
        public string Delimiters
        {
            get
            {
                // With the default separators this yields "|^~\&".
                return this.Content[1] + this.Content[2];
            }
        }

        /// <summary>
        /// 发送程序(MSH-3)
        /// </summary>
        public string SendingApp
        {
            get
            {
                string[] components = null;
                // Like the other string getters here, only the first component is returned, and a
                // failed TryGetField gives string.Empty.
                if (this.TryGetField(3, out components))
                {
                    return components[0];
                }

                return string.Empty;
            }
            set
            {
                this.AddField(3, value);
            }
        }

        /// <summary>
        /// 发送机构(MSH-4)
        /// </summary>
        public string SendingFacility
        {
            get
            {
                string[] components = null;
                if (this.TryGetField(4, out components))
                {
                    return components[0];
                }

                return string.Empty;
            }
            set
            {
                this.AddField(4, value);
            }
        }

        /// <summary>
        /// 消息创建时间(MSH-7)
        /// </summary>
        public DateTime CreateTime
        {
            get
            {
                DateTime createTime = DateTime.MinValue;
                // DateTime.MinValue is returned whenever TryGetField reports failure, so callers
                // cannot tell an absent field from that value.
                if (this.TryGetField(7, out createTime))
                {
                    return createTime;
                }

                return DateTime.MinValue;
            }
            set
            {
                this.AddField(7, value);
            }
        }

        /// <summary>
        /// 消息控制ID(MSH-10)
        /// </summary>
        public string MsgId
        {
            get
            {
                string[] components = null;
                // The Length check guards the indexing when no component comes back;
                // HemaLisMessage copies this value into its MsgId.
                if (this.TryGetField(10, out components) && components.Length > 0)
                {
                    return components[0];
                }
                return string.Empty;
            }
            set
            {
                this.AddField(10, value);
            }
        }

        /// <summary>
        /// 处理ID(MSH-11)
        /// </summary>
        public string ProcessingId
        {
            get
            {
                string[] components = null;
                if (this.TryGetField(11, out components))
                {
                    return components[0];
                }

                return string.Empty;
            }
            set
            {
                this.AddField(11, value);
            }
        }

        /// <summary>
        /// 版本(MSH-12)
        /// </summary>
        public string Version
        {
            get
            {
                string[] components = null;
                if (this.TryGetField(12, out components))
                {
                    return components[0];
                }

                return string.Empty;
            }
            set
            {
                this.AddField(12, value);
            }
        }

        /// <summary>
        /// 字符集(MSH-18)
        /// </summary>
        public string CharacterSet
        {
            get
            {
                string[] components = null;
                if (this.TryGetField(18, out components))
                {
                    return components[0];
                }

                return string.Empty;
            }
            set
            {
                this.AddField(18, value);
            }
        }

        /// <summary>
        /// 保留字段(索引&lt;=2)禁止添加
        /// </summary>
        public override bool AddFixedField(int index, string fixedValue)
        {
            // Indexes 1 and 2 are the delimiter entries that ToStrSegment writes raw after "MSH".
            // Zero and negative indexes are refused too, and each refusal is logged and returns
            // false without calling the base.
            if (index <= 2)
            {
                LisRecorder.RecordInfo(this.InternalLogger, "AddField.index <= 2, preserve field");
                return false;
            }

            return base.AddFixedField(index, fixedValue);
        }

        /// <summary>
        /// 保留字段(索引&lt;=2)禁止添加
        /// </summary>
        public override bool AddField(int index, DateTime timevalue)
        {
            // Each AddField overload repeats the same index check, so no value type can reach the
            // delimiter entries.
            if (index <= 2)
            {
                LisRecorder.RecordInfo(this.InternalLogger, "AddField.index <= 2, preserve field");
                return false;
            }

            return base.AddField(index, timevalue);
        }

        /// <summary>
        /// 保留字段(索引&lt;=2)禁止添加
        /// </summary>
        public override bool AddField(int index, int value)
        {
            if (index <= 2)
            {
                LisRecorder.RecordInfo(this.InternalLogger, "AddField.index <= 2, preserve field");
                return false;
            }

            return base.AddField(index, value);
        }

        /// <summary>
        /// 保留字段(索引&lt;=2)禁止添加
        /// </summary>
        public override bool AddField(int index, params string[] components)
        {
            if (index <= 2)
            {
                LisRecorder.RecordInfo(this.InternalLogger, "AddField.index <= 2, preserve field");
                return false;
            }

            return base.AddField(index, components);
        }

        /// <summary>
        /// 设置消息类型(MSH-9)
        /// </summary>
        public bool FixMsgType(string msgType)
        {
            // Index 9 passes the guard, and the value is stored as a fixed field. TryGetMsgType
            // reads it back the same way, for HemaLisMessage's whole-string comparison.
            return this.AddFixedField(9, msgType);
        }

        /// <summary>
        /// 尝试获取消息类型(MSH-9)
        /// </summary>
        public bool TryGetMsgType(out string msgType)
        {
            return this.TryGetFixedField(9, out msgType);
        }

        /// <summary>
        /// 实现LisMsgSegBase.ToStrSegment
        /// </summary>
        public override string ToStrSegment()
        {
            var segment = new StringBuilder();
            segment.Append(this.SegType);

            // No separator goes before these entries because the field separator itself is MSH-1:
            // "MSH" + "|" + "^~\&" gives "MSH|^~\&". The constructor and TryUpdate both set these
            // keys.
            segment.Append(this.Content[1]);
            segment.Append(this.Content[2]);

            //设置字段
            var indexSet = new SortedSet<int>(this.Content.Keys);
            // Counting starts at 3, so keys 1 and 2, already written, match neither the padding
            // loop nor the equality test. Example: keys 1, 2, 3 and 5 holding LIS and X yield
            // MSH|^~\&|LIS, one padding separator for field 4, then |X: MSH|^~\&|LIS||X.
            var zeroIndexCode = 3;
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
            segment.Append(this.Owner.SegSeparator);
            return segment.ToString();
        }

        /// <summary>
        /// 解析
        /// </summary>
        public override bool TryUpdate(string strSegment)
        {
            //检验有效性
            if (string.IsNullOrEmpty(strSegment))
            {
                LisRecorder.RecordInfo(this.InternalLogger, "TrySegParse.strSegment is empty or null");
                return false;
            }
            // The segment separator must end the text, because it is cut from the last field
            // below. Without this check, a real character would be lost instead.
            if (strSegment[strSegment.Length - 1] != this.Owner.SegSeparator)
            {
                LisRecorder.RecordInfo(this.InternalLogger, "TrySegParse.strSegment is not end of SegSeperator");
                return false;
            }
            // Splits on the owner's field separator; text without one yields a single field and
            // fails the count check.
            var fields = strSegment.Split(this.Owner.FieldSeparator);
            if (fields == null)
            {
                LisRecorder.RecordInfo(this.InternalLogger, "TrySegParse.strSegment don't have field.");
                return false;
            }
            if (fields.Length < 2)
            {
                LisRecorder.RecordInfo(this.InternalLogger, "TrySegParse.strSegment: the count of  the field is too much little.");
                return false;
            }
            if (fields[0] != this.SegType)
            {
                LisRecorder.RecordInfo(this.InternalLogger, "TrySegParse.SegType: this.SegType is '{0}' != '{1}'.", this.SegType, fields[0]);
                return false;
            }

            //添加字段
            this.Content.Clear();
            // Removes the trailing segment separator from the last field. For "MSH|^~\&|LIS||X\r"
            // the fields become MSH, ^~\&, LIS, an empty string and X.
            var temp = fields[fields.Length - 1];
            fields[fields.Length - 1] = temp.Remove(temp.Length - 1);

            // MSH-1 is the character the text was split on, so it is recorded from the owner;
            // fields[1] holds the encoding characters.
            this.Content[1] = new string(this.Owner.FieldSeparator, 1);
            this.Content[2] = fields[1];
            // Split position i maps to field i + 1 because the separator itself counts as MSH-1.
            // In the example, LIS becomes Content[3], the empty field 4 is not stored, and X
            // becomes Content[5]. ToStrSegment's padding later restores the gap as an empty field.
            for (int i = 2; i < fields.Length; i++)
            {
                temp = fields[i];
                if (!string.IsNullOrEmpty(temp))
                {
                    this.Content[i + 1] = temp;
                }
            }

            return true;
        }

        /// <summary>
        /// 检查分隔符
        /// </summary>
        internal bool CheckSeparators()
        {
            //验证数据
            var lisMsg = this.Owner as HemaLisMessage;
            // SubcomponentSeperator is declared on HemaLisMessage, so an owner of any other type
            // fails the check.
            if (lisMsg == null)
            {
                LisRecorder.RecordInfo(this.InternalLogger, "this.Owner is not the HemaLisMessage type.");
                return false;
            }

            var eqp_fieldSeparator = this.Content[1];
            if (string.IsNullOrEmpty(eqp_fieldSeparator))
            {
                LisRecorder.RecordInfo(this.InternalLogger, "ReceiveMessage don't have the field separator");
                return false;
            }
            // Exactly four encoding characters are required, in the order the constructor writes
            // them: component, repeat, escape, subcomponent.
            if (string.IsNullOrEmpty(this.Content[2]) || this.Content[2].Length != 4)
            {
                LisRecorder.RecordInfo(this.InternalLogger, "ReceiveMessage don't have the field separator");
                return false;
            }
            if (lisMsg.FieldSeparator != this.Content[1][0])
            {
                LisRecorder.RecordInfo(this.InternalLogger, "ReceiveMessage's FieldSeparator is {0}, should be {1}!", this.Content[1][0], lisMsg.FieldSeparator);
                return false;
            }
            var eqp_EncodingChars = this.Content[2];
            // Each position is compared with the owner's setting, and the first mismatch is logged
            // and fails the check. For example, "^~\#" passes the first three and fails on the
            // subcomponent character.
            if (lisMsg.ComponentSeparator != eqp_EncodingChars[0])
            {
                LisRecorder.RecordInfo(this.InternalLogger, "ReceiveMessage's ComponentSeparator is {0}, should be {1}!", eqp_EncodingChars[0], lisMsg.ComponentSeparator);
                return false;
            }
            if (lisMsg.RepeatSeparator != eqp_EncodingChars[1])
            {
                LisRecorder.RecordInfo(this.InternalLogger, "ReceiveMessage's RepeatSeparator is {0}, should be {1}!", eqp_EncodingChars[1], lisMsg.RepeatSeparator);
                return false;
            }
            if (lisMsg.EscapeSeparator != eqp_EncodingChars[2])
            {
                LisRecorder.RecordInfo(this.InternalLogger, "ReceiveMessage's EscapeSeparator is {0}, should be {1}!", eqp_EncodingChars[2], lisMsg.EscapeSeparator);
                return false;
            }
            if (lisMsg.SubcomponentSeperator != eqp_EncodingChars[3])
            {
                LisRecorder.RecordInfo(this.InternalLogger, "ReceiveMessage's SubcomponentSeperator is {0}, should be {1}!", eqp_EncodingChars[3], lisMsg.SubcomponentSeperator);
                return false;
            }

            return true;
        }
    }
}
