/*
 * Builds and parses the header record "H" of an ASTM message. Field values live in the inherited
 * Content map, keyed by field position. Key 2 holds the four delimiter characters taken from the
 * owning LisAstmMessage. The typed properties read and write single keys through the base
 * TryGetField and AddField helpers. ToStrSegment joins the keys back into one line ending in the
 * segment separator, and TryUpdate splits such a line back into keys. CheckOwnerSeparators
 * compares the delimiters in key 2 with the owning message's separators, and CellaVisionMsh reuses
 * all of this unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// Astm的消息头段类(H段),用于标记消息头信息,如发送端信息,消息标识符,接收端要求和确认信息,报文时间等
    /// </summary>
    public class AstmMsh : LisMsgSegBase
    {
        /// <summary>
        /// C0nstructor with a 'LisMessage'.
        /// </summary>
        /// <param name="owner">Message instance with this segment.</param>
        public AstmMsh(LisMessage owner)
            : base(owner, "H")
        {

            // The base constructor has already run by this point, and any owner that is not a
            // LisAstmMessage, not only null, is rejected with ArgumentNullException.
            var astmMessage = owner as LisAstmMessage;
            if (astmMessage == null)
            {
                throw new ArgumentNullException("owner");
            }

            // Key 2 holds the delimiters in the order field, repeat, component, escape.
            // ToStrSegment emits this value right after the segment type, and CheckOwnerSeparators
            // relies on exactly this four-character layout.
            this.Content[2] = new string(new char[] { astmMessage.FieldSeparator, astmMessage.RepeatSeparator, astmMessage.ComponentSeparator, astmMessage.EscapeSeparator });
        }

        /// <summary>
        /// The delimiters
        /// </summary>
        public string Delimiters { get { return Content[2]; } }

        /// <summary>
        /// Gets or sets the sending application.
        /// </summary>
        /// <value>The sending application.</value>
        public string SendingApp
        {
            get
            {
                string[] ts = null;
                // Field 5 is read as components, where component 0 is the facility (see
                // SendingFacility) and component 1 the application; with fewer than two components
                // the result is an empty string.
                if (TryGetField(5, out ts) && null != ts && ts.Length >= 2)
                {
                    return ts[1];
                }

                return string.Empty;// unknown
            }
            set
            {
                string[] ts = null;
                // The setter rebuilds field 5 as three components, keeping an existing facility
                // but always clearing the third component.
                if (TryGetField(5, out ts) && null != ts && ts.Length >= 1)
                {
                    AddField(5, new [] { ts[0], value, string.Empty });
                }
                else
                {
                    AddField(5, new[] { string.Empty, value, string.Empty });
                }
            }
        }

        /// <summary>
        /// Gets or sets the sending facility/device.
        /// </summary>
        /// <value>The sending facility/device.</value>
        public string SendingFacility
        {
            get
            {
                string[] ts = null;
                // Mirrors SendingApp, but takes component 0, so a single-component field 5 is
                // enough.
                if (TryGetField(5, out ts) && null != ts && ts.Length >= 1)
                {
                    return ts[0];
                }

                return string.Empty;// unknown
            }
            set
            {
                string[] ts = null;
                // The application in component 1 is kept only when at least two components exist,
                // and the third component is again reset to empty.
                if (TryGetField(5, out ts) && null != ts && ts.Length >= 2)
                {
                    AddField(5, new[] { value, ts[1], string.Empty });
                }
                else
                {
                    AddField(5, new[] { value, string.Empty, string.Empty });
                }
            }
        }

        /// <summary>
        /// 产生时间
        /// </summary>
        public DateTime CreateTime
        {
            get
            {
                DateTime tresult = DateTime.MinValue;
                // Field 14 is parsed by the DateTime overload of TryGetField, and both branches
                // return whatever that call left in tresult.
                if (TryGetField(14, out tresult))
                {
                    return tresult;
                }
                return tresult;
            }
            set
            {
                AddField(14, value);
            }
        }

        /// <summary>
        /// Gets or sets the message id.
        /// </summary>
        /// <value>The message id.</value>
        public int MsgId
        {
            get
            {
                int tresult = -1;
                // Field 3 is read through the int overload of TryGetField.
                if (TryGetField(3, out tresult))
                {
                    return tresult;
                }
                return tresult;
            }
            set
            {
                AddField(3, value);
            }
        }

        /// <summary>
        /// Gets or sets the id of processing.
        /// </summary>
        /// <value>The id of processing.</value>
        public string ProcessingId
        {
            get
            {
                string[] tresult = null;
                // Only the first component of field 12 is returned, and the setter replaces the
                // field with that single component.
                if (TryGetField(12, out tresult))
                {
                    return tresult[0];
                }
                return string.Empty;    // unknown
            }
            set
            {
                AddField(12, new[] {value});
            }
        }

        /// <summary>
        /// Gets the lis version.
        /// </summary>
        /// <value>The version.</value>
        public string Version
        {
            get
            {
                string[] tresult = null;
                // Same scheme as ProcessingId, applied to field 13.
                if (TryGetField(13, out tresult))
                {
                    return tresult[0];
                }
                return string.Empty;    // unknown
            }

            set
            {
                AddField(13, new[] {value});
            }
        }

        /// <summary>
        /// 设置消息类型
        /// </summary>
        /// <param name="msgType"></param>
        /// <returns></returns>
        public bool FixMsgType(string msgType)
        {
            // Field 11 goes through the base class's fixed-field helpers rather than AddField, and
            // TryGetMsgType reads it back the same way.
            return AddFixedField(11, msgType);
        }

        /// <summary>
        /// 获取消息类型
        /// </summary>
        /// <param name="msgType"></param>
        /// <returns></returns>
        public bool TryGetMsgType(out string msgType)
        {
            return TryGetFixedField(11, out msgType);   
        }

        /// 输出报文段
        public override string ToStrSegment()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(SegType);

            // The field at FieldBaseIndex + 1 is written right after the type with no leading
            // separator, because it starts with the field separator itself; with FieldBaseIndex 1
            // this is key 2, the delimiter field.
            int index = Owner.FieldBaseIndex + 1;
            builder.Append(Content[index]);// append "|"
            index++;

            // Keys are walked in ascending order, and gaps are filled with bare field separators
            // so every field keeps its position; keys already below index, such as the delimiter
            // key, are skipped. Example with '|' and Content {2:"|\^&", 3:"7", 5:"X"}: "H|\^&" is
            // followed by "|7", one padding "|" for missing key 4 and "|X", giving "H|\^&|7||X"
            // plus the segment separator.
            SortedSet<int> keys = new SortedSet<int>(Content.Keys);
            foreach (int key in keys)
            {
                for (; index < key; index++)
                {
                    builder.Append(Owner.FieldSeparator);
                }

                if (key == index)
                {
                    index++;
                    builder.AppendFormat("{0}{1}", Owner.FieldSeparator, Content[key]);
                }
            }

            // The closing segment separator is what TryUpdate requires when parsing the line back.
            builder.Append(Owner.SegSeparator);

            return builder.ToString();
        }

        /// 重载基类方法，以解析H消息段
        /// 具体过程：
        ///         1.判断输入的报文段是否为空。
        ///         2.判断输入的报文段末尾是否是段分割符
        ///         3.用段分割符分割输入的字符串，得到段内容
        ///         4.判断（段内容的个数是否大于分隔符个数+1）
        ///         5.把段内容按次序放入Content
        public override bool TryUpdate(string strSegment)
        {
            //---非空检验
            if (string.IsNullOrEmpty(strSegment))
            {
                LisRecorder.RecordInfo(this.InternalLogger, "TrySegParse.strSegment is empty or null");
                return false;
            }

            //---判断输入的消息段是否以段分隔符结尾
            if (strSegment[strSegment.Length - 1] != Owner.SegSeparator)
            {
                // The last character must be the owner's segment separator, because it is stripped
                // off the final field further down.
                LisRecorder.RecordInfo(this.InternalLogger, "TrySegParse.strSegment is not end of SegSeperator");
                return false;
            }

            //---DivisionH_Message
            string[] fields = strSegment.Split(new char[] { Owner.FieldSeparator });

            //---判断输入的段是否包含具体的段内容
            if (null == fields)
            {
                LisRecorder.RecordInfo(this.InternalLogger, "TrySegParse.strSegment don't have field.");
                return false;
            }

            //---判断输入的段内容个数是否小于分隔符的个数+1
            if (fields.Length < 2)
            {
                // At least the type and the delimiter field are needed, for example "H|\^&"
                // followed by the segment separator.
                LisRecorder.RecordInfo(this.InternalLogger, "TrySegParse.strSegment: the count of  the field is too much little.");
                return false;
            }

            //---判断输入的段类型是否符合规定的段类型
            if (fields[0] != this.SegType)
            {
                // Every check runs before Content is cleared, so a rejected segment leaves the
                // previous fields untouched.
                LisRecorder.RecordInfo(this.InternalLogger, "TrySegParse.SegType: this.SegType is '{0}' != '{1}'.", this.SegType, fields[0]);
                return false;
            }
            //---清除Content
            this.Content.Clear();

            //---把段内容分别存入Content中
            string lastField = fields[fields.Length - 1];
            // Only the last field carries the trailing segment separator; in a two-element split
            // that field is fields[1], the delimiter field.
            fields[fields.Length - 1] = lastField.Remove(lastField.Length - 1);          

            // Split consumed the first field separator, so it is put back in front of fields[1] to
            // rebuild the four-character value at key 2. The split used the owner's separator, not
            // the one in the incoming text, which is why CheckOwnerSeparators exists.
            Content[2] = Owner.FieldSeparator + fields[1];

            // Split position i is stored under key i + 1, matching the keys used by ToStrSegment
            // and the properties, and empty fields are left out so they return as padding
            // separators. Example: "H|\^&||42" gives fields ["H","\^&","","42"] and Content
            // {2:"|\^&", 4:"42"}.
            for (int i = 2; i < fields.Length; ++i)
            {
                lastField = fields[i];
                if (!string.IsNullOrEmpty(lastField))
                {
                    Content[i + 1] = lastField;
                }
            }

            return true;
        }

        #region private inteface

        /// <summary>
        /// Check for header message component
        /// </summary>
        /// <returns>Weather the check is successful or not.</returns>
        internal bool CheckOwnerSeparators()
        {
            var tcurMessage = this.Owner as LisAstmMessage;
            if (tcurMessage == null)
            {
                LisRecorder.RecordInfo(this.InternalLogger, "this.Owner is not the LisAstmMessage type.");
                return false;
            }

            // Only an exactly four-character delimiter value is accepted, such as the one the
            // constructor sets or TryUpdate rebuilds.
            string tsep = this.Content[2];
            if (string.IsNullOrEmpty(tsep) || tsep.Length != 4)
            {
                LisRecorder.RecordInfo(this.InternalLogger, "ReceiveMessage don't have the field separator");
                return false;
            }

            // Each character is compared with the owner's separator at the same position, and the
            // first mismatch is logged and ends the check with false.
            if (tcurMessage.FieldSeparator != tsep[0])
            {
                LisRecorder.RecordInfo(this.InternalLogger, "ReceiveMessage's FieldSeparator is {0}, should be {1}!", this.Content[1][0], tcurMessage.FieldSeparator);
                return false;
            }

            if (tcurMessage.RepeatSeparator != tsep[1])
            {
                LisRecorder.RecordInfo(this.InternalLogger, "ReceiveMessage's RepeatSeparator is {0}, should be {1}!", tsep[1], tcurMessage.RepeatSeparator);
                return false;
            }

            if (tcurMessage.ComponentSeparator != tsep[2])
            {
                LisRecorder.RecordInfo(this.InternalLogger, "ReceiveMessage's ComponentSeparator is {0}, should be {1}!", tsep[2], tcurMessage.ComponentSeparator);
                return false;
            }

            if (tcurMessage.EscapeSeparator != tsep[3])
            {
                LisRecorder.RecordInfo(this.InternalLogger, "ReceiveMessage's EscapeSeparator is {0}, should be {1}!", tsep[3], tcurMessage.EscapeSeparator);
                return false;
            }

            return true;
        }
        #endregion private inteface
    }



    /// <summary>
    /// Media CellaVision message header segment (H).
    /// </summary>
    public class CellaVisionMsh : AstmMsh
    {
        /// <summary>
        /// C0nstructor with a 'LisMessage'.
        /// </summary>
        /// <param name="srcMessage">Message instance with this segment</param>
        public CellaVisionMsh(CellaVisionMessage srcMessage)
            : base(srcMessage)
        {
        }
    }
}
