/*
 * Holds a message as an ordered list of segment strings and converts it to and from byte chunks.
 * Subclasses supply the separator characters, field base index, escape table, segment checks and
 * parsing. In this base class the escape table is empty and every segment check and parse returns
 * false, so Add, Insert and SetValue reject all input. ToMessage decodes and splits received bytes
 * into segments and then calls TryUpdateAttribute to read the message id and type. ToEscape,
 * ToUnescape and CutNonEscapedText translate values between plain and escaped text using
 * EscapeSeparator and EscapeMap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace Quavito.Hematology.LisServicePlatform
{
	public class LisMessage : LisDebugableObject
	{
		private static int increment =0;
		/// <summary>
		/// Atomically increments a counter shared by all messages on every read, so concurrent
		/// callers get distinct values; the first read returns 1.
		/// </summary>
		internal static int Increment
		{
			get { return Interlocked.Add(ref increment,1);}
		}
	
		private char segSeparator;
		private char fieldSeparator;
		private char componentSeparator;
		private char repeatSeparator;
		private char escapeSeparator;

		private StringList content;
		/// <summary>
		/// Holds the byte chunks last passed to ToMessage.
		/// </summary>
		private List<byte[]> rawMessage = new List<byte[]>();

		protected LisMessage(ILisLogger srcLogger)
			:base(srcLogger)
		{
			this.content = new StringList();
            this.Encoder = Encoding.UTF8;
		}

		public virtual System.Globalization.DateTimeFormatInfo DateTimeFormatInfo
		{
			get { return System.Globalization.DateTimeFormatInfo.CurrentInfo; }
		}

		public List<byte[]> RawMessage
		{
			get { return this.rawMessage; }
		}
		public char SegSeparator
		{
			get { return this.segSeparator; }
			internal set { this.segSeparator = value; }
		}

		public char FieldSeparator
		{
			get { return this.fieldSeparator; }
			internal set { this.fieldSeparator = value; }
		}

		public char ComponentSeparator
		{
			get { return this.componentSeparator; }
			internal set { this.componentSeparator = value; }
		}

		public char RepeatSeparator
		{
			get { return this.repeatSeparator; }
			internal set { this.repeatSeparator = value; }
		}

		public char EscapeSeparator
		{
			get { return this.escapeSeparator; }
			internal set { this.escapeSeparator = value; }
		}

		public LisProtocol Protocol
		{
			get;
			internal set;
		}

		public virtual int MsgId
		{
			get;
			internal set;
		}
	
		public LisMsgType MsgType
		{
			get;
			internal set;
		}

		public int FieldBaseIndex
		{
			get;
			internal set;
		}

		public int Count
		{
			get { return this.content.Count; }
		}

		public string this[int index]
		{
			
			get
			{
				if (index >= 0 && index < this.content.Count)
				{
					return this.content[index];
				}
				throw new ArgumentOutOfRangeException("index");
			}
			set
			{
				// A value that fails CheckSegment is ignored without an exception, and this is
				// checked before the index, so an invalid value with an out-of-range index does
				// not throw either.
				if (this.CheckSegment(value) == false)
				{
					return;
				}
				if (index >= 0 && index < this.content.Count)
				{
					this.content[index] = value;
					return;
				}
				throw new ArgumentOutOfRangeException("index");
			}
		}

		public Encoding Encoder
		{
			get;
			set;
		}
		public StringList Content
		{
			get { return this.content; }
            set { this.content = value; }
		}

		/// <summary>
		/// Builds a new empty map on each access, so ToEscape returns its input unchanged and
		/// ToUnescape replaces no tokens unless a subclass overrides this.
		/// </summary>
		protected virtual SortedList<char, string> EscapeMap
		{
			get
			{
				SortedList<char, string> escapeMap = new SortedList<char, string>();
				return escapeMap;
			}
		}

		public ILisMsgSegment CreateSegment(string segType)
		{
			if (string.IsNullOrEmpty(segType))
			{
				return null;
			}
			return this.OnCreateSegment(segType);
		}

       
        /// <summary>
        /// Stores the string as given after CheckSegment accepts it.
        /// </summary>
        public bool Add(string segment)
		{
			if (string.IsNullOrEmpty(segment))
			{
				return false;
			}
			if (this.CheckSegment(segment) == false)
			{
				return false;
			}
			this.content.Add(segment);
			return true;
		}

		public bool Add(ILisMsgSegment segment)
		{
			if (segment == null)
			{
                throw new ArgumentNullException("segment");
			}
			if (this.CheckSegment(segment) == false)
			{
				return false;
			}
			// The segment is stored in serialized form, so later changes to the object do not
			// reach the message.
			this.content.Add(segment.ToStrSegment());
			return true;
		}
		public bool Insert(int index, string segment)
		{
			if (string.IsNullOrEmpty(segment))
			{
				return false;
			}
			if (this.CheckSegment(segment) == false)
			{
				return false;
			}
			this.content.Insert(index, segment);
			return true;
		}

		public bool Insert(int index, ILisMsgSegment segment)
		{
			if (segment == null)
			{
				throw new ArgumentNullException("segment");
			}
			if (this.CheckSegment(segment) == false)
			{
				return false;
			}
			this.content.Insert(index, segment.ToStrSegment());
			return true;
		}

		public bool Remove(string segment)
		{
			return this.content.Remove(segment);
		}

		/// <summary>
		/// Removal matches on the segment's serialized text, so a segment whose fields changed
		/// since it was added no longer matches.
		/// </summary>
		public bool Remove(ILisMsgSegment segment)
		{
			if (segment == null)
			{
				return false;
			}
			return this.content.Remove(segment.ToStrSegment());
		}

		public void RemoveAt(int index)
		{
			this.content.RemoveAt(index);
		}

		public bool SetValue(int index, ILisMsgSegment segment)
		{
			if (this.CheckSegment(segment) == false)
			{
				return false;
			}
			if (index >= 0 && index < this.content.Count)
			{
				this.content[index] = (segment != null) ? segment.ToStrSegment() : string.Empty;
				return true;
			}
			throw new ArgumentOutOfRangeException("index");
		}


		/// <summary>
		/// Parses every stored line; if any line fails, the whole result is null rather than a
		/// partial list.
		/// </summary>
		public List<ILisMsgSegment> GetSegments()
		{
			List<ILisMsgSegment> getSegments = new List<ILisMsgSegment>();
			for (int i = this.Count, j = 0; j < i; j++)
			{
				ILisMsgSegment seg = null;
				if (!this.TryGetValue(j, out seg))
				{
					return null;
				}
				getSegments.Add(seg);
			}
			return getSegments;
		}

		public bool TryGetValue(int index, out ILisMsgSegment segment)
		{
			segment = null;
			if (index < 0 || index >= this.content.Count)
			{
				return false;
			}
			return this.TrySegParse(this.content[index], out segment);
		}

		/// <summary>
		/// Replaces each character that has an entry in EscapeMap with its token, e.g. "a|b"
		/// becomes "a&amp;F&amp;b" for ASTM; null or empty input gives an empty string.
		/// </summary>
		public string ToEscape(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return string.Empty;
			}
			StringBuilder sb = new StringBuilder(value.Length + 100);
			SortedList<char, string> escapeMaps = this.EscapeMap;

			for (int i = 0; i < value.Length; i++)
			{
                if (escapeMaps.ContainsKey(value[i]) == true)
				{
					sb.Append(escapeMaps[value[i]]);
					continue;
				}
				sb.Append(value[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Reverses ToEscape: each escape character starts a token that runs to the next escape
		/// character, and a token that matches a map value becomes its key. Tokens that match no
		/// entry are copied unchanged, and an escape character with no closing partner copies the
		/// rest of the text as it is.
		/// </summary>
		public string ToUnescape(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return string.Empty;
			}
			char escape = this.EscapeSeparator;
			StringBuilder sb = new StringBuilder(value.Length);
            SortedList<char, string> escapeMaps = this.EscapeMap;

            for (int i = 0; i < value.Length; i++)
			{
				char ch = value[i];

				if (ch != escape)
				{
					sb.Append(ch);
					continue;
				}
				int endOfEscape = value.IndexOf(escape, i + 1);
				if (endOfEscape < 0)
				{
					sb.Append(value, i, value.Length - i);
					i = value.Length;
					break;
				}

				bool isParsed = false;
				foreach (KeyValuePair<char, string> pair in escapeMaps)
				{
					// Compares the text from the opening to the closing escape character with the
					// map value, e.g. "&F&" in "a&F&b" yields '|'.
					if (string.Compare(pair.Value, 0, value, i, endOfEscape - i + 1, StringComparison.CurrentCulture) == 0)
					{
						sb.Append(pair.Key);
						isParsed = true;
						break;
					}
				}
				if (isParsed == false)
				{
					sb.Append(value, i, endOfEscape - i + 1);
				}
				// Moves to the closing escape character so the loop continues after the token.
				i = endOfEscape;
			}
			return sb.ToString();
		}

		/// <summary>
		/// Shortens plain text so its escaped form fits the limit without leaving half a token. For
		/// "ab|c" in ASTM, escaped "ab&amp;F&amp;c": a limit of 5 keeps "ab&amp;F&amp;" and returns
		/// "ab|", while a limit of 4 cuts "ab&amp;F" to "ab". A negative limit returns the text
		/// unchanged.
		/// </summary>
		public string CutNonEscapedText(string nonEscapedText, int maxLengthAfterEscaped)
		{
			if (maxLengthAfterEscaped < 0)
			{
				return nonEscapedText;
			}

			if (string.IsNullOrEmpty(nonEscapedText))
			{
				return nonEscapedText;
			}

			string escaped = this.ToEscape(nonEscapedText);
			int escapedLength = escaped.Length;
			if (escapedLength <= maxLengthAfterEscaped)
			{
				return nonEscapedText;
			}
			string escapedTruncated = escaped.Substring(0, maxLengthAfterEscaped);
			int escapeSeparatorCount = escapedTruncated.Count(c => c == this.escapeSeparator);
			// Tokens open and close with the same character, so an odd count means the cut split a
			// token and the text is shortened to before its opening character.
			bool isNumEven = ((escapeSeparatorCount % 2) == 0);
			if (isNumEven == true)
			{
				return this.ToUnescape(escapedTruncated);
			}
			int lastEscapePos = escapedTruncated.LastIndexOf(this.escapeSeparator);
			int preEscapeEnd = lastEscapePos;
			preEscapeEnd = Math.Max(0, preEscapeEnd);
			escapedTruncated = escapedTruncated.Substring(0, preEscapeEnd);
			return this.ToUnescape(escapedTruncated);
		}

		/// <summary>
		/// Rebuilds the segment list from received byte chunks; a segment may span chunks. Content
		/// is cleared first, so after a decoding failure the message is left empty and the raw
		/// bytes are not stored.
		/// </summary>
		public virtual bool ToMessage(IList<byte[]> byteArrays)
		{
			if (byteArrays == null)
			{
				return false;
			}
			if (byteArrays.Count <= 0)
			{
				return false;
			}
			this.content.Clear();
			StringList contents = new StringList();
			try
			{
				StringBuilder sb = new StringBuilder();
				string str = null;
				int spos = 0;
				int epos = 0;
				// One decoder is used for all chunks so that a multi-byte character split across
				// two chunks still decodes correctly.
				Decoder decoder = this.Encoder.GetDecoder();

				foreach (byte[] bytearray in byteArrays)
				{
					spos = 0;
					epos = 0;

					char[] chars = new char[decoder.GetCharCount(bytearray, 0, bytearray.Length, false)];
					str = new string(chars, 0, decoder.GetChars(bytearray, 0, bytearray.Length, chars, 0, false));
					for (; spos < str.Length; )
					{
						// Segments are cut after each segment separator and keep it, e.g. chunks
						// "H|x\rP|" and "1\r" give "H|x\r" and "P|1\r", with "P|" carried over in
						// the builder.
						epos = str.IndexOf(this.segSeparator, spos);
						if (epos < 0)
						{
							sb.Append((spos == 0) ? str : str.Substring(spos));
							break;
						}
						epos = epos + 1;

						if ((sb.Length) == 0)
						{
							contents.Add(str.Substring(spos, epos - spos));
						}
						else
						{
							contents.Add(sb.ToString() + str.Substring(spos, epos - spos));
							sb.Clear();
						}
						spos = epos;
					}
				}

				// Flushes any bytes the decoder still holds; text left without a closing separator
				// becomes the last segment.
				char[] rest = new char[decoder.GetCharCount(new byte[0], 0, 0, true)];
				sb.Append(rest, 0, decoder.GetChars(new byte[0], 0, 0, rest, 0, true));

				if (sb.Length > 0)
				{
					contents.Add(sb.ToString());
				}
			}
			catch (DecoderFallbackException ex)
			{
				LisRecorder.RecordInfo(this.internalLogger, ex);
				return false;
			}

            this.content.AddRange(contents);
            // The list is copied, but the byte arrays in it are the caller's own.
            this.rawMessage = new List<byte[]>(byteArrays);
            return this.TryUpdateAttribute();
		}

		/// <summary>
		/// Encodes each segment string as its own array with Encoder; returns null rather than an
		/// empty list when there are no segments.
		/// </summary>
		public IList<byte[]> ToByteArrays()
		{
            if (this.content.Count <= 0)
			{
				return null;
			}
			List<byte[]> result = new List<byte[]>();
			foreach (string line in this.content)
			{
				result.Add(this.Encoder.GetBytes(line));
			}
			return result;
		}

		public virtual bool TrySegParse(string strSegment, out ILisMsgSegment segment)
		{
			segment = null;
			if (string.IsNullOrEmpty(strSegment))
			{
				return false;
			}
			return false;
		}

        public virtual bool CheckSegment(string segment)
        {
            return false;
        }

        public virtual bool CheckSegment(ILisMsgSegment segment)
        {
            if (null == segment)
	        {
                return false;
	        }

            return false;
        }

        /// <summary>
        /// True only when this message is a command, the other is an acknowledgement, and both
        /// carry the same MsgId.
        /// </summary>
        internal virtual bool IsConfirmMsg(LisHL7Message ackmsg)
        {
            if (null == ackmsg)
	        {
                return false;
	        }

            if(ackmsg.MsgId != this.MsgId)
            {
                return false;
            }

            return (this.MsgType == LisMsgType.Cmd && ackmsg.MsgType == LisMsgType.Ack);
        }

		/// <summary>
		/// Subclasses override this to read MsgId and MsgType from Content after ToMessage; this
		/// base version always fails.
		/// </summary>
		protected virtual bool TryUpdateAttribute()
		{
			if (this.Content == null)
			{
				return false;
			}
			return false;
        }
     

        protected virtual ILisMsgSegment OnCreateSegment(string segType)
        {
            return null;
        }
	}
}
