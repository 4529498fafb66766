/*
 * Splits a sample id into a text head and a trailing number of up to seven digits, so ids with the
 * same head can be compared numerically. The constructor splits with SplitSampleId and parses the
 * tail with int.TryParse, leaving Tail null when no number is found. Compare returns the tail
 * difference only when both heads match and both tails exist. Equality uses head and tail, and the
 * hash code comes from ToString.
 */
using System;
using System.Globalization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    public class SampleId : IEquatable<SampleId>
    {
        #region Private Fields
        /// <summary>
        /// At most seven trailing digits become the tail, so the largest tail is 9,999,999, which
        /// fits in an int.
        /// </summary>
        private const int MaxTailLength = 7;

        private string head = string.Empty;
        private int? tail;
        #endregion

        #region Constructors
        public SampleId()
        {
        }

        public SampleId(string sampleId)
        {
            if (sampleId == null)
            {
                throw new ArgumentNullException("sampleId");
            }

            string splitHead, splitTail;
            SplitSampleId(sampleId, out splitHead, out splitTail);

            int parseTail;
            // An empty tail fails to parse and leaves Tail null. For "AB0012", the head is "AB"
            // and the tail is 12, so ToString gives "AB12" and leading zeros are lost.
            bool tailCanParse = int.TryParse(splitTail, out parseTail);

            this.head = splitHead;
            this.tail = tailCanParse ? (int?)parseTail : null;
        }
        #endregion

        #region Public Properties
        public bool CanCompute
        {
            // True only when a numeric tail exists, which Compare requires.
            get { return this.tail != null; }
        }

        public bool IsEmpty
        {
            get { return string.IsNullOrEmpty(this.head) && this.tail == null; }
        }

        public string Head
        {
            get { return this.head; }
            set { this.head = value; }
        }

        public int? Tail
        {
            get { return this.tail; }
            set { this.tail = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns null when either id is null, the heads differ, or either tail is missing. For
        /// example, "A10" against "A7" gives 3, and "A10" against "B7" gives null.
        /// </summary>
        public static int? Compare(SampleId src, SampleId dst)
        {
            if ((src == null) || (dst == null))
            {
                return null;
            }
            if (src.Head != dst.Head)
            {
                return null;
            }
            if ((src.Tail == null) || (dst.Tail == null))
            {
                return null;
            }

            return src.Tail.Value - dst.Tail.Value;
        }

        public static bool operator ==(SampleId obj1, SampleId obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(SampleId obj1, SampleId obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(SampleId other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return (this.head == other.head) && (this.tail == other.tail);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SampleId);
        }

        public override int GetHashCode()
        {
            // Equal ids format identically, so they hash alike. Unequal ids can collide, for
            // example head "A" with tail 12 and head "A1" with tail 2 both format as "A12".
            return this.ToString().GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}{1}", this.head, this.tail);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Scans backward from the last character while characters are digits, but looks at no more
        /// than MaxTailLength positions. For "X12345678", the scan covers indexes 8 down to 2 and
        /// stops with splitIndex 1, giving head "X1" and tail "2345678".
        /// </summary>
        private static void SplitSampleId(string sampleId, out string head, out string tail)
        {
            head = string.Empty;
            tail = string.Empty;

            if (string.IsNullOrEmpty(sampleId))
            {
                return;
            }

            int splitIndex = sampleId.Length - 1;

            int maxTailStartIndex = splitIndex - MaxTailLength + 1;
            // Clamped for short inputs; for "A5" the raw start is -5, so the scan runs down to
            // index 0.
            maxTailStartIndex = (maxTailStartIndex > 0) ? maxTailStartIndex : 0;

            for (; splitIndex >= maxTailStartIndex; --splitIndex)
            {
                if (!char.IsDigit(sampleId[splitIndex]))
                {
                    break;
                }
            }

            // If the scan stops on a non-digit, that character ends the head. If the whole string
            // is digits, splitIndex reaches -1, and the head is empty.
            head = sampleId.Substring(0, splitIndex + 1);
            tail = sampleId.Substring(splitIndex + 1);
        }
        #endregion
    }
}
