/*
 * Models the MSH header segment of an HL7 message, keeping fields in the inherited Content map
 * keyed by field number. Field 1 holds the field separator and field 2 the other four encoding
 * characters; both come from the owning message when the segment is built. The typed properties
 * read and write numbered fields through the inherited TryGetField and AddField helpers. The
 * AddField overrides stop anything from overwriting fields 1 and 2. ToStrSegment and TryUpdate
 * turn the map into wire text and back, and CheckSeparators compares a parsed header's separators
 * with the owner's.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Quavito.Hematology.LisServicePlatform
{
    public class HL7Msh : LisMsgSegBase
    {
        public HL7Msh(LisMessage owner)
            : base(owner, HL7SegTypes.Msh)
        {
            // The owner must be an LisHL7Message, because only that type supplies the separator
            // characters. Any other owner, including a non-null one of another type, is rejected
            // with ArgumentNullException, and this check runs only after the base constructor has
            // already received the owner.
            LisHL7Message hl7owner = owner as LisHL7Message;
            if (hl7owner == null)
            {
                throw new ArgumentNullException("owner");
            }
            this.Content[1] = new string(hl7owner.FieldSeparator, 1);
            // The four characters are written in the order component, repeat, escape,
            // subcomponent. CheckSeparators reads them back by position in this same order, so
            // both places must change together.
            this.Content[2] = new string(new char[] { hl7owner.ComponentSeparator,
                                                  hl7owner.RepeatSeparator,
                                                  hl7owner.EscapeSeparator,
                                                  hl7owner.SubcomponentSeperator});
        }
        /// <summary>
        /// Joins field 1 and field 2. For example, a field separator '|' with the other four
        /// characters '^', '~', '\', '&amp;' gives "|^~\&amp;".
        /// </summary>
        public string Delimiters { get { return Content[1] + Content[2]; } }
        /// <summary>
        /// MSH field numbers; field 1 is the field separator itself.
        /// </summary>
        public enum Fields
        {
            SendingApp = 3,
            SendingFacility = 4,
            MsgType = 9,
            ProcessingId = 11,
        }
        /// <summary>
        /// Each string getter below returns the first component of its field, or an empty string
        /// when the field is missing. Each setter goes through this class's AddField overrides, and
        /// because every index used here is above 2, the guard lets it through.
        /// </summary>
        public string SendingApp {
            get {
                string[] components = null;
                if (this.TryGetField(3, out components))
                {
                    return components[0];
                }
                return string.Empty;
            }
            set {
                AddField(3, value);
            }
        }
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
            set {
                AddField(4, value);
            }
        }
        /// <summary>
        /// Returns the value that TryGetField writes to its out parameter, whether or not the
        /// lookup succeeded. A caller therefore cannot tell a missing field from a stored one.
        /// </summary>
        public DateTime CreateTime {
            get {
                DateTime result = DateTime.MinValue;
                if (this.TryGetField(7, out result))
                {
                    return result;
                }
                return result;
            }
            set {
                AddField(7, value);
            }
        }
        /// <summary>
        /// Reads field 10 as an integer through the int overload of TryGetField.
        /// </summary>
        public int MsgId {
            get {
                int result = -1;
                if (this.TryGetField(10, out result))
                {
                    return result;
                }
                return result;
            }
            set {
                AddField(10, value);
            }
        }
        public string ProcessingId {
            get {
                string[] components = null;
                if (this.TryGetField(11, out components))
                {
                    return components[0];
                }
                return string.Empty;
            }
            set {
                AddField(11, value);
            }
        }
        public string Version {
            get {
                string[] components = null;
                if (this.TryGetField(12, out components))
                {
                    return components[0];
                }
                return string.Empty;
            }
            set {
                AddField(12, value);
            }
        }
        public string ProtocolVersion {
            get {
                string[] components = null;
                if (this.TryGetField(13, out components))
                {
                    return components[0];
                }
                return string.Empty;
            }
            set {
                AddField(13, value);
            }
        }
        public string CharacterSet {
            get {
                string[] components = null;
                if (this.TryGetField(18, out components))
                {
                    return components[0];
                }
                return string.Empty;
            }
            set {
                AddField(18, value);
            }
        }
        /// <summary>
        /// Every write path in this class refuses indices up to 2, including 0 and negative values,
        /// then logs and returns false. This means only the constructor and TryUpdate can set the
        /// separator fields.
        /// </summary>
        public override bool AddFixedField(int index, string fixedValue)
        {
            if (index <= 2)
            {
                LisRecorder.RecordInfo(InternalLogger, "AddField.index <= 2, preserve field");
                return false;
            }
            return base.AddFixedField(index, fixedValue);
        }
        public override bool AddField(int index, DateTime timevalue)
        {
            if (index <= 2)
            {
                LisRecorder.RecordInfo(InternalLogger, "AddField.index <= 2, preserve field");
                return false;
            }
            return base.AddField(index, timevalue);
        }
        public override bool AddField(int index, int value)
        {
            if (index <= 2)
            {
                LisRecorder.RecordInfo(InternalLogger, "AddField.index <= 2, preserve field");
                return false;
            }
            return base.AddField(index, value);
        }
        public override bool AddField(int index, params string[] components)
        {
            if (index <= 2)
            {
                LisRecorder.RecordInfo(InternalLogger, "AddField.index <= 2, preserve field");
                return false;
            }
            return base.AddField(index, components);
        }
        /// <summary>
        /// Stores the message type in field 9 through the fixed-field path, for example "ACK^R01".
        /// TryGetMsgType reads the same index back through TryGetFixedField.
        /// </summary>
        public bool FixMsgType(string msgType)
        {
            return AddFixedField(9, msgType);
        }

        public bool TryGetMsgType(out string msgType)
        {
            return TryGetFixedField(9, out msgType);
        }
        /// <summary>
        /// Emits "MSH" followed directly by field 1 and field 2, with no extra separator, because
        /// field 1 is the separator itself. Each later field is then prefixed by a separator, and
        /// missing field numbers become empty slots.
        /// </summary>
        public override string ToStrSegment()
        {
            StringBuilder strbld = new StringBuilder();
            strbld.Append(SegType);
            strbld.Append(Content[1]);
            strbld.Append(Content[2]);
            // Keys 1 and 2 are below the starting previousKey of 3. The padding loop never runs
            // for them and they never equal previousKey, so they are not emitted twice.
            SortedSet<int> sortedKeys = new SortedSet<int>(Content.Keys);
            int previousKey = 3;
            foreach (int key in sortedKeys)
            {
                // Trace with keys {1,2,3,4,7}: key 3 gives "|C3", key 4 gives "|C4", and key 7
                // first pads "||" for fields 5 and 6, then adds "|C7". The result is
                // MSH|^~\&|C3|C4|||C7.
                for (; previousKey < key; previousKey++)
                {
                    strbld.Append(Owner.FieldSeparator);
                }
                if (key == previousKey)
                {
                    previousKey++;
                    strbld.AppendFormat("{0}{1}", Owner.FieldSeparator, Content[key]);
                }
            }
            RemoveEmpty(strbld);
            strbld.Append(Owner.SegSeparator);
            return strbld.ToString();
        }
        /// <summary>
        /// Every check happens before Content is cleared, so a rejected string leaves the current
        /// fields untouched. On success, any fields not present in the new text are dropped.
        /// </summary>
        public override bool TryUpdate(string strSegment)
        {
            if (string.IsNullOrEmpty(strSegment))
            {
                LisRecorder.RecordInfo(InternalLogger, "TrySegParse.strSegment is empty or null");
                return false;
            }
            if (strSegment[strSegment.Length - 1] != Owner.SegSeparator)
            {
                LisRecorder.RecordInfo(InternalLogger, "TrySegParse.strSegment is not end of SegSeperator");
                return false;
            }

            // Splitting on the field separator makes element i hold field i+1. For example,
            // "MSH|^~\&|APP|FAC" followed by the segment separator splits into "MSH", "^~\&",
            // "APP", and "FAC" plus the separator.
            string[] components = strSegment.Split(new char[] { Owner.FieldSeparator });
            if (components == null)
            {
                LisRecorder.RecordInfo(InternalLogger, "TrySegParse.strSegment don't have field.");
                return false;
            }
            if (components.Length < 2)
            {
                LisRecorder.RecordInfo(InternalLogger, "TrySegParse.strSegment: the count of  the field is too much little.");
                return false;
            }
            if (components[0] != this.SegType)
            {
                LisRecorder.RecordInfo(InternalLogger, "TrySegParse.SegType: this.SegType is '{0}' != '{1}'.",
                                 this.SegType, components[0]);
                return false;
            }

            this.Content.Clear();
            string last = components[components.Length - 1];
            // Strips the trailing segment separator, which the check above guarantees is there,
            // from the last element.
            components[components.Length - 1] = last.Remove(last.Length - 1);
            this.Content[1] = new string(Owner.FieldSeparator, 1);
            // The encoding characters are stored here without being checked. Comparing them with
            // the owner's separators is left to CheckSeparators.
            this.Content[2] = components[1];
            // Empty elements are skipped, so they leave gaps in Content. ToStrSegment later pads
            // those gaps back with separators.
            for (int i = 2; i < components.Length; ++i)
            {
                last = components[i];
                if (!string.IsNullOrEmpty(last))
                {
                    this.Content[i + 1] = last;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false at the first problem and logs it: an owner that is not an LisHL7Message,
        /// an empty field 1, a field 2 that is not exactly four characters long, or any character
        /// that differs from the owner's.
        /// </summary>
        internal bool CheckSeparators()
        {
            LisHL7Message hl7Owner = this.Owner as LisHL7Message;
            if (hl7Owner == null)
            {
                LisRecorder.RecordInfo(InternalLogger, "this.Owner is not the LisHL7Message type.");
                return false;
            }
            string separatorList = Content[1];
            if (string.IsNullOrEmpty(separatorList))
            {
                LisRecorder.RecordInfo(InternalLogger, "ReceiveMessage don't have the field separator");
                return false;
            }
            separatorList = Content[2];
            // Exactly four characters are required, because separatorList[0] through
            // separatorList[3] are indexed below.
            if (string.IsNullOrEmpty(separatorList) || (separatorList.Length != 4))
            {
                LisRecorder.RecordInfo(InternalLogger, "ReceiveMessage don't have the field separator");
                return false;
            }
            if (hl7Owner.FieldSeparator != Content[1][0])
            {
                LisRecorder.RecordInfo(InternalLogger, "ReceiveMessage's FieldSeparator is {0}, should be {1}!", Content[1][0], hl7Owner.FieldSeparator);
                return false;
            }
            separatorList = Content[2];
            if (hl7Owner.ComponentSeparator != separatorList[0])
            {
                LisRecorder.RecordInfo(InternalLogger, "ReceiveMessage's ComponentSeparator is {0}, should be {1}!", separatorList[0], hl7Owner.ComponentSeparator);
                return false;
            }
            if (hl7Owner.RepeatSeparator != separatorList[1])
            {
                LisRecorder.RecordInfo(InternalLogger, "ReceiveMessage's RepeatSeparator is {0}, should be {1}!", separatorList[1], hl7Owner.RepeatSeparator);
                return false;
            }
            if (hl7Owner.EscapeSeparator != separatorList[2])
            {
                LisRecorder.RecordInfo(InternalLogger, "ReceiveMessage's EscapeSeparator is {0}, should be {1}!", separatorList[2], hl7Owner.EscapeSeparator);
                return false;
            }
            if (hl7Owner.SubcomponentSeperator != separatorList[3])
            {
                LisRecorder.RecordInfo(InternalLogger, "ReceiveMessage's SubcomponentSeperator is {0}, should be {1}!", separatorList[3], hl7Owner.SubcomponentSeperator);
                return false;
            }
            return true;
        }
    }
}
