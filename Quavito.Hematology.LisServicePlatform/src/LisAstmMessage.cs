/*
 * Builds and reads ASTM-style records as text. LisAstmMessage fixes the separator characters, a
 * field base index of 1 and a static escape table, and it turns each stored line into a segment
 * object by looking up the record type found before the first field separator. LisMsgSegBase keeps
 * one record's fields in a dictionary keyed by field index. Its Add methods escape values through
 * the owning message and store them, TryUpdate fills the dictionary from a record string, and
 * ToStrSegment writes it back. A segment therefore depends on its owner for separators, escaping
 * and date formats. The small subclasses only fix the record type letter and, for "L", one default
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
	public class LisAstmMessage : LisMessage
	{
		public LisAstmMessage(ILisLogger srcLogger)
			:base(srcLogger)
		{
			// Segments store the first field after the record type under key FieldBaseIndex + 1,
			// which is 2 here; every Add method rejects keys below this base.
			this.FieldBaseIndex = 1;
			this.Protocol = LisProtocol.Astm;
			// Records end with a carriage return, and TryUpdate and ToMessage both rely on this
			// character staying at the end of each stored segment string.
			this.SegSeparator = '\r';
			this.FieldSeparator = '|';
			this.ComponentSeparator = '^';
			this.RepeatSeparator = '\\';
			this.EscapeSeparator = '&';
		}

		/// <summary>
		/// Returns the shared static table rather than building a new one per call, so ToEscape and
		/// ToUnescape on every ASTM message use the same map.
		/// </summary>
		protected override SortedList<char, string> EscapeMap
        {
			get
			{
				return escapeCharMaps;
			}
		}

		/// <summary>
		/// Yields the first character of the record, or an empty string for null or empty input.
		/// </summary>
		protected static string GetRecordType(string record)
		{
			int lena = (record != null) ? record.Length : 0;
			if (lena <= 0)
			{
				return string.Empty;
			}
			return record.Substring(0, 1);
		}

		/// <summary>
		/// Validity is decided by a full parse, so a string counts as a segment only if its type is
		/// known and its fields pass TryUpdate; the parsed object is discarded.
		/// </summary>
		public override bool CheckSegment(string segment)
		{
			if (string.IsNullOrEmpty(segment))
			{
				return false;
			}
			ILisMsgSegment lisSeg = null;
			return this.TrySegParse(segment, out lisSeg);
		}

		/// <summary>
		/// A segment built for another message is refused even if its type is valid, because its
		/// fields were escaped with that owner's settings.
		/// </summary>
		public override bool CheckSegment(ILisMsgSegment segment)
		{
			if (segment == null)
			{
				return false;
			}
			if (segment.Owner != this)
			{
				return false;
			}

			return AstmSegTypes.Contains(segment.SegType);
		}

		public override bool TrySegParse(string strSegment, out ILisMsgSegment segment)
		{
			segment = null;
			if (string.IsNullOrEmpty(strSegment))
			{
				LisRecorder.RecordInfo(this.internalLogger, "TrySegParse.strSegment is empty or null");
				return false;
			}

			// An index of 0 means the string starts with a field separator and has no record type,
			// so it is refused just like a string with no separator.
			int index = strSegment.IndexOf(this.FieldSeparator);
			if (index <= 0)
			{
				LisRecorder.RecordInfo(this.internalLogger, "TrySegParse.strSegment don't contain FieldSeperator");
				return false;
			}

			ILisMsgSegment lisSegment = null;
			// For "P|1|x\r" the type is "P", which picks the segment class from AstmSegTypes.
			string strSegType = strSegment.Substring(0, index); 
			if (!AstmSegTypes.TryGetSeg(strSegType, this, out lisSegment))
			{
				LisRecorder.RecordInfo(this.internalLogger, "TrySegParse.strSegment: ASTM don't contain segment of the '{0}'", strSegType);
				return false;
			}

			// The segment is created empty for this message and only handed out once the whole
			// string parses, so on failure the out value stays null.
			if (lisSegment.TryUpdate(strSegment) == false)
			{
				return false;
			}
			segment = lisSegment;
			return true;
		}

		protected override ILisMsgSegment OnCreateSegment(string segType)
		{
			ILisMsgSegment segment = null;
			AstmSegTypes.TryGetSeg(segType, this, out segment);
			return segment;
		}

		/// <summary>
		/// Reads message-level attributes from the first stored line, which must parse as the
		/// header segment and carry separators matching this message.
		/// </summary>
		protected override bool TryUpdateAttribute()
		{
			if (this.Content == null)
			{
				LisRecorder.RecordInfo(this.internalLogger, "AstmMessage.tcontent is null");
				return false;
			}
			if (this.Content.Count < 1)
			{
				LisRecorder.RecordInfo(this.internalLogger, "AstmMessage.tcontent.Count < 1");
				return false;
			}

			AstmMsh msh = new AstmMsh(this);
			if (msh.TryUpdate(this.Content[0]) == false)
			{
				return false;
			}

			if (msh.CheckOwnerSeparators() == false)
			{
				return false;
			}
			this.MsgId = msh.MsgId;
			string[] type = null;
			// Field 11 is split into components and its second component decides the message type;
			// fewer than two components fails the update.
			bool grt = msh.TryGetField(11, out type);
			if (grt == false)
			{
				return false;
			}
			if ((type == null) || (type.Length < 2))
			{
				LisRecorder.RecordInfo(this.internalLogger, "ASTM message type is error.");
				return false;
			}
			// Evt is the default, so any code other than "00010" (Cmd) or "00011" (Ack) leaves an
			// event message; surrounding spaces are trimmed before the comparison.
			this.MsgType = LisMsgType.Evt;
			switch (type[1].Trim())
			{
				case "00010":
					this.MsgType = LisMsgType.Cmd;
					break;
				case "00011":
					this.MsgType = LisMsgType.Ack;
					break;
			}
			return true;
		}
		private static SortedList<char, string> Init()
		{
			SortedList<char, string> em = new SortedList<char, string>();

			string fmt = "&{0}&";
			
			em.Add('|', string.Format(fmt, "F"));
			em.Add('^', string.Format(fmt, "S"));
			em.Add('\\', string.Format(fmt, "R"));
			em.Add('&', string.Format(fmt, "E"));
			em.Add('\u0005', string.Format(fmt, "X5"));
			em.Add('\u0004', string.Format(fmt, "X4"));
			em.Add('\u0006', string.Format(fmt, "X6"));
			em.Add('\u0015', string.Format(fmt, "X15"));
			em.Add('\u0002', string.Format(fmt, "X2"));
			em.Add('\u0017', string.Format(fmt, "X17"));
			em.Add('\u0003', string.Format(fmt, "X3"));
			em.Add('\r', string.Format(fmt, "XD"));
			em.Add('\n', string.Format(fmt, "XA"));

			return em;
		}
		/// <summary>
		/// Built once when the type initialises and shared by all instances through EscapeMap.
		/// </summary>
		private static SortedList<char, string> escapeCharMaps = Init();
	}

    /// <summary>
    /// Generic record holder: fields are kept as already escaped strings keyed by index, and they
    /// are escaped and unescaped through Owner only when they are written or read.
    /// </summary>
    public class LisMsgSegBase : ILisMsgSegment
    {
        public LisMsgSegBase(LisMessage owner, string segType)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }
            if (string.IsNullOrEmpty(segType))
            {
                throw new ArgumentNullException("segType");
            }
            this.SegNo = 1;
            this.SegType = segType;
            this.Owner = owner;
            // Keys are field positions that need not be contiguous; missing keys are written as
            // empty fields by ToStrSegment.
            this.content = new Dictionary<int, string>(10);
        }

        public LisMessage Owner
        {
            get;
            private set;
        }
        public ILisLogger InternalLogger
        {
            get { return this.Owner.Logger; }
        }

        public string SegType
        {
            get;
            private set;
        }

        public int SegNo
        {
            get;
            set;
        }
        
        protected Dictionary<int,string> Content
        {
            get { return this.content; }
        }

        private Dictionary<int, string> content;
       /// <summary>
       /// Falls back to the current culture's format info when no owner is set.
       /// </summary>
       private System.Globalization.DateTimeFormatInfo DateTimeFormatInfo
        {
           get
           {
               if (this.Owner != null)
               {
                   return Owner.DateTimeFormatInfo;
               }
               return System.Globalization.DateTimeFormatInfo.CurrentInfo;
           }
         }
       /// <summary>
       /// Stores the value exactly as given, without escaping, so a value containing separators
       /// changes the record's structure when serialized; null is stored as empty.
       /// </summary>
       public virtual bool AddFixedField(int index, string fixedValue)
       {
           if (index < this.Owner.FieldBaseIndex)
           {
               LisRecorder.RecordInfo(this.InternalLogger,
                   "AddField.index < FieldBaseIndex is {0}", this.Owner.FieldBaseIndex);
               return false;
           }
                     
           if (fixedValue == null)
           {
               fixedValue = string.Empty;
           }

           this.content[index] =fixedValue;
           return true;
       }
       /// <summary>
       /// Writes a 14-digit timestamp that is not escaped, since digits never need escaping;
       /// TryGetField(int, out DateTime) reads it back with its last pattern.
       /// </summary>
       public virtual bool AddField(int index, DateTime timevalue)
		{
			if (index < this.Owner.FieldBaseIndex)
			{
				LisRecorder.RecordInfo(this.InternalLogger,
					"AddField.index < FieldBaseIndex is {0}", this.Owner.FieldBaseIndex);
				return false;
			}

			try
			{
                this.content[index] = timevalue.ToString("yyyyMMddHHmmss", this.DateTimeFormatInfo);
				return true;
			}
			catch(FormatException ex)
			{
				LisRecorder.RecordInfo(this.InternalLogger, ex);
				return false;
			}
		}

		public virtual bool AddField(int index, int value)
		{
			if (index < this.Owner.FieldBaseIndex)
			{
				LisRecorder.RecordInfo(this.InternalLogger,
					"AddField.index < FieldBaseIndex is {0}", this.Owner.FieldBaseIndex);
				return false;
			}
			// The number is formatted with the invariant culture so that no group separators or
			// culture digits appear; a negative value keeps its '-' sign, which TryGetField(int,
			// out int) will not parse back.
			this.content[index] = this.Owner.ToEscape(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			return true;
        }

        /// <summary>
        /// Components are escaped one by one and joined with ComponentSeparator, e.g. ("A|B", "C")
        /// gives "A&amp;F&amp;B^C" for ASTM; a null or empty array stores an empty field.
        /// </summary>
        public virtual bool AddField(int index, params string[] components)
        {
            if (index < this.Owner.FieldBaseIndex)
            {
                LisRecorder.RecordInfo(this.InternalLogger,
                    "AddField.index < FieldBaseIndex is {0}", this.Owner.FieldBaseIndex);
                return false;
            }

            if (components == null)
            {
                this.content[index] = string.Empty;
                return true;
            }

            if (components.Length <= 0)
            {
                this.content[index] = string.Empty;
                return true;
            }

            // ToEscape returns an empty string for null, so null components become empty positions
            // and the component count is kept.
            string ncomp = this.Owner.ToEscape(components[0]);
            StringBuilder sb = new StringBuilder();
            sb.Append((ncomp == null) ? string.Empty : ncomp);
            for (int i = 1; i < components.Length; i++)
            {
                sb.Append(this.Owner.ComponentSeparator);
                ncomp = this.Owner.ToEscape(components[i]);
                sb.Append(ncomp);
            }
            this.content[index] = sb.ToString();
            return true;
        }
        
        /// <summary>
        /// Each inner array becomes one repetition whose components are escaped and joined by
        /// ComponentSeparator, and the repetitions are joined by RepeatSeparator, e.g.
        /// [["a","b"],["c"]] gives "a^b\c".
        /// </summary>
        public virtual bool AddRepeatableField(int index, IList<string[]> repeatableComponents)
        {
            if (index < this.Owner.FieldBaseIndex)
            {
                LisRecorder.RecordInfo(this.InternalLogger,
                    "AddField.index < FieldBaseIndex is {0}", this.Owner.FieldBaseIndex);
                return false;
            }


            if (repeatableComponents == null)
            {
                this.content[index] = string.Empty;
                return true;
            }

            string fieldSep = new string(this.Owner.ComponentSeparator, 1);
            string repeatSep = new string(this.Owner.RepeatSeparator, 1);


            List<string> repeatList = new List<string>();
            foreach (var item in repeatableComponents)
            {
                string s = string.Join(fieldSep,item.Select<string,string>(c => this.Owner.ToEscape(c)));
                repeatList.Add(s);
            }

            this.content[index] = string.Join(repeatSep, repeatList);
            return true;
        }

        /// <summary>
        /// Takes the opposite nesting to AddRepeatableField: top-level values are joined by
        /// ComponentSeparator, and a list value inside them is joined by RepeatSeparator, e.g.
        /// ("a", ["b","c"]) gives "a^b\c".
        /// </summary>
        public virtual bool AddFieldWithRepeatable(int index, params object[] values)
        {
            if (index < this.Owner.FieldBaseIndex)
            {
                LisRecorder.RecordInfo(this.InternalLogger,
                    "AddField.index < FieldBaseIndex is {0}", this.Owner.FieldBaseIndex);
                return false;
            }

            if (values == null)
            {
                this.content[index] = string.Empty;
                return true;
            }

            if (values.Length <= 0)
            {
                this.content[index] = string.Empty;
                return true;
            }
      
            string repeatSep = new string(this.Owner.RepeatSeparator, 1);

            List<string> repeatList = new List<string>();
            foreach (var item in values)
            {
                if (item is string)
                {
                    repeatList.Add(this.Owner.ToEscape((string)item));
                }
                else if (item is IList<string>)
                {
                    // Each list element is escaped before joining so that its own separators
                    // cannot be mistaken for the repeat separator.
                    repeatList.Add(string.Join(repeatSep, (item as IList<string>).Select(s => this.Owner.ToEscape(s)).ToArray()));
				}
				else
				{
					// Any value that is neither a string nor a string list stops the call before
					// the field is written, so an earlier value for this index stays.
					return false;
				}
            }
            this.content[index] = string.Join(new string(this.Owner.ComponentSeparator, 1), repeatList);
            return true;
        }

        /// <summary>
        /// Stores only the 8-digit date part, which the first pattern in TryGetField(int, out
        /// DateTime) reads back at midnight.
        /// </summary>
        public virtual bool AddShortDateTimeField(int index, DateTime timevalue)
        {   
             if (index < this.Owner.FieldBaseIndex)
            {
                LisRecorder.RecordInfo(this.InternalLogger,
                    "AddField.index < FieldBaseIndex is {0}", this.Owner.FieldBaseIndex);
                return false;
            }

             try
             {
                 this.content[index] = timevalue.ToString("yyyyMMdd", this.DateTimeFormatInfo);
                 return true;
             }
             catch (FormatException ex)
             {
                 LisRecorder.RecordInfo(this.InternalLogger, ex);
                 return false;

             }
        }

        /// <summary>
        /// Returns the first component of the field, unescaped, or the default when the field is
        /// absent.
        /// </summary>
        public string GetFieldOrDefault(int fieldIndex, string defaultValue)
		{
			return this.GetComponentOrDefault(fieldIndex, 1, defaultValue);
		}
		public string GetComponentOrDefault(int fieldIndex, int componentIndex, string defaultValue)
		{
			string[] components = null;
			bool rt = this.TryGetField(fieldIndex, out components);
			if (rt == false)
			{
				return defaultValue;
			}
			// componentIndex is 1-based; 0, negative or past-the-end values return the default
			// rather than throwing.
			int compNo = componentIndex - 1;
			if ((compNo < 0) || (compNo >= components.Length))
			{
				return defaultValue;
			}
			return components[compNo];
		}

        public virtual bool TryGetFixedField(int index, out string fixedValue)
        {
            return this.content.TryGetValue(index, out fixedValue); 
        }

        public DateTime? GetNullableDateTimeField(int index)
		{	
			DateTime time = DateTime.MinValue;
            bool rt = TryGetField(index, out time);
			if (rt == false)
			{
				return null;
            }
            return time;
		}
		public DateTime GetDateTimeFieldOrDefault(int index, DateTime defaultValue)
		{
			DateTime time = DateTime.MinValue;
			bool rt = this.TryGetField(index, out time);
			if (rt == false)
			{
				return defaultValue;
			}
			return time;
        }

        /// <summary>
        /// Accepts four lengths of the same leading pattern, from date only up to seconds, and sets
        /// the parts the text does not contain to zero.
        /// </summary>
        public virtual bool TryGetField(int index, out DateTime timevalue)
        {
            timevalue = DateTime.MinValue;
            string time = null;
            if (this.content.TryGetValue(index, out time) == false)
            {
                return false;
            }

            DateTime temp = DateTime.MinValue;

            System.Globalization.DateTimeStyles styles = System.Globalization.DateTimeStyles.None;
            System.Globalization.DateTimeFormatInfo formatInfo = this.DateTimeFormatInfo;
            // Patterns are tried from shortest to longest, so the text's length picks the match;
            // e.g. a 12-digit value fails the first two and matches "yyyyMMddHHmm", leaving
            // seconds at 0.
            if (DateTimeHelper.TryParseExact(time, "yyyyMMdd",
                formatInfo, styles, out temp) == true)
            {
                timevalue = new DateTime(temp.Year, temp.Month, temp.Day, 0, 0, 0);
                return true;
            }

            if (DateTimeHelper.TryParseExact(time, "yyyyMMddHH",
                formatInfo, styles, out temp) == true)
            {
                timevalue = new DateTime(temp.Year, temp.Month, temp.Day, temp.Hour, 0, 0);
                return true;
            }

            if (DateTimeHelper.TryParseExact(time, "yyyyMMddHHmm",
                formatInfo, styles, out temp) == true)
            {
                timevalue = new DateTime(temp.Year, temp.Month, temp.Day, temp.Hour, temp.Minute, 0);
                return true;
            }

            if (DateTimeHelper.TryParseExact(time, "yyyyMMddHHmmss",
                formatInfo, styles, out temp) == true)
            {
                timevalue = temp;
                return true;
            }
            return false;
        }

        public int GetIntFieldOrDefault(int index, int defaultValue )
		{
			int value = 0;
            bool rt = TryGetField(index, out value);
			if (rt == false)
			{
				return defaultValue;
			}
			return value;
        }

        /// <summary>
        /// Parses the stored text as it stands, without unescaping.
        /// </summary>
        public virtual bool TryGetField(int index, out int value)
        {
            value = 0;
            string str = null;
            if (this.content.TryGetValue(index, out str) == false)
            {
                return false;
            }

            // NumberStyles.None allows digits only, so signs, spaces and separators such as "-3"
            // or " 3" make this fail.
            return int.TryParse(str,
                System.Globalization.NumberStyles.None,
            System.Globalization.CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Returns the field split into components and unescaped; an absent key fails, while a
        /// present but empty field gives one empty component.
        /// </summary>
        public virtual bool TryGetField(int index, out string[] components)
        {
            components = null;
            string strcom = null;
            if (this.content.TryGetValue(index, out strcom) == false)
            {
                return false;
            }

            if (string.IsNullOrEmpty(strcom))
            {
                components = new string[] { string.Empty };
                return true;
            }

            // Splitting happens before unescaping, so escaped separators inside a component, such
            // as "&S&", are not treated as boundaries.
            string[] next = strcom.Split(this.Owner.ComponentSeparator);
            if (next == null)
            {
                return false;
            }

            for (int i = 0; i < next.Length; i++)
            {
                next[i] = this.Owner.ToUnescape(next[i]);
            }
            components = next;
            return true;
        }

        /// <summary>
        /// Replaces all fields from a serialized record; the record must end with SegSeparator and
        /// begin with this segment's type, and the first field updates SegNo when it is a plain
        /// number.
        /// </summary>
        public virtual bool TryUpdate(string strSegment)
        {
            if (string.IsNullOrEmpty(strSegment))
            {
                LisRecorder.RecordInfo(this.InternalLogger, "TrySegParse.strSegment is empty or null");
                return false;
            }
            if (strSegment[strSegment.Length - 1] != this.Owner.SegSeparator)
            {
                LisRecorder.RecordInfo(this.InternalLogger, "TrySegParse.strSegment is not end of SegSeperator");
                return false;
            }

            // For "O|1|abc||x\r" this gives "O", "1", "abc", "" and "x\r".
            string[] fields = strSegment.Split(this.Owner.FieldSeparator);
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

            // The dictionary is cleared only after all checks pass, so a rejected string leaves
            // the earlier fields in place.
            this.content.Clear();
            int begin = this.Owner.FieldBaseIndex;
            string field = fields[fields.Length - 1];
            // Drops the trailing segment separator from the last field; in the example "x\r"
            // becomes "x".
            fields[fields.Length - 1] = field.Remove(field.Length - 1);
            for (int i = 1; i < fields.Length; i++)
            {
                field = fields[i];
                if (string.IsNullOrEmpty(field) == false)
                {
                    // Field i goes to key FieldBaseIndex + i and empty fields are skipped, so with
                    // base 1 the example yields keys 2 ("1"), 3 ("abc") and 5 ("x").
                    this.content[begin + i] = field;
                }
            }
            // A non-numeric or absent first field leaves SegNo unchanged.
            int segid = 0;
            if (this.TryGetField(begin + 1, out segid))
            {
                this.SegNo = segid;
            }

            return true;
        }

        /// <summary>
        /// Writes the type, then the first field (falling back to SegNo), then each later key in
        /// ascending order, adding one field separator per gap. Keys 2, 3 and 5 from the TryUpdate
        /// example give back "O|1|abc||x\r".
        /// </summary>
        public virtual string ToStrSegment()
        {
            StringBuilder sb = new StringBuilder();

            string strField = null;

            sb.Append(this.SegType);
            // The first field after the type is written here on its own, so the loop below skips
            // this key and any key at or below FieldBaseIndex.
            int fieldbase = this.Owner.FieldBaseIndex + 1;
            if (this.content.TryGetValue(fieldbase, out strField) == false)
            {
                strField = this.SegNo.ToString(System.Globalization.CultureInfo.InvariantCulture);

            }
            fieldbase += 1;
            sb.AppendFormat("{0}{1}", this.Owner.FieldSeparator, strField);

        

            SortedSet<int> keys = new SortedSet<int>(this.content.Keys);
            foreach (int index in keys)
            {
                // Emits one empty field for each missing key before this one, e.g. reaching key 5
                // while expecting 4 appends a lone '|'.
                for (; fieldbase < index; fieldbase++)
                {
                    sb.Append(this.Owner.FieldSeparator);
                }
                if (index == fieldbase)
                {
                    fieldbase++;
                    sb.AppendFormat("{0}{1}", this.Owner.FieldSeparator, this.content[index]);
                }
            }

            // These segment types drop trailing empty fields and components before the segment
            // separator is appended.
            if ((this is HL7Obr)
                || (this is HL7Obx)
                || (this is HL7PV1)
                || (this is HL7Pid))
            {
                this.RemoveEmpty(sb);
            }
            sb.Append(this.Owner.SegSeparator);

            return sb.ToString(); 
        }
        /// <summary>
        /// Copies this segment's type, SegNo and fields to a new instance bound to another owner.
        /// Subclasses are built by reflection with the owner as the only constructor argument, so
        /// each needs a constructor that accepts it.
        /// </summary>
        public virtual ILisMsgSegment Clone(LisMessage owner)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            Type type = this.GetType();
            LisMsgSegBase segment = null;
            if (type == typeof(LisMsgSegBase))
            {
                segment = new LisMsgSegBase(owner, this.SegType);
            }
            else
            {

                object newSegment = type.Assembly.CreateInstance(type.FullName, false,
                    System.Reflection.BindingFlags.CreateInstance, null, new object[] { owner }, null, null);

                segment = (newSegment as LisMsgSegBase);
            }
            segment.SegNo= this.SegNo;
            // The field dictionary is copied, so later changes to either segment do not affect the
            // other, and it replaces any defaults the subclass constructor set.
            segment.content = new Dictionary<int, string>(this.content);
            return segment;
        }
        /// <summary>
        /// Repeatedly strips a trailing field or component separator, e.g. "X|a^b^^||" becomes
        /// "X|a^b".
        /// </summary>
        protected void RemoveEmpty(StringBuilder builder)
        {
            string str = builder.ToString();
            if (str.Length <= 0)
            {
                return;
            }

            while (str.EndsWith(this.Owner.FieldSeparator.ToString())
                || str.EndsWith(this.Owner.ComponentSeparator.ToString()))
            {
                str = str.Remove(str.Length - 1, 1);
            }
            builder.Clear();
            builder.Append(str);
        }
    }

    public class AstmMSC : LisMsgSegBase
    {
        /// <summary>
        /// Unlike its siblings, this constructor needs an ASTM message as owner.
        /// </summary>
        public AstmMSC(LisAstmMessage srcMessage)
            :base(srcMessage, "C")
        {
        }
    }

    public class AstmMso : LisMsgSegBase
    {
        public AstmMso(LisMessage owner)
            : base(owner, "O")
        {
        }
    }
 
    
    public class AstmMsp : LisMsgSegBase
    {
        public AstmMsp(LisMessage owner)
            : base(owner, "P")
        {
        }
    }

    public class AstmMsq : LisMsgSegBase
    {
        public AstmMsq(LisMessage owner)
            : base(owner, "Q")
        {
        }
    }

    public class AstmMsr : LisMsgSegBase
    {
        public AstmMsr(LisMessage owner)
            : base(owner, "R")
        {
        }
    }

    public class AstmMst : LisMsgSegBase
    {
        public AstmMst(LisMessage owner)
            : base(owner, "L")
        {
            // Key 3 is the second field after the type when FieldBaseIndex is 1, so a new segment
            // serializes as "L|1|N\r" with the default SegNo of 1.
            this.Content[3] = "N";
        }
    }
}
