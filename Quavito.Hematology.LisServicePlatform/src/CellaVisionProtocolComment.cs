/*
 * Holds the six text parts of a CellaVision sample note: received, user, and the WBC, RBC, PLT and
 * BF slide comments, each starting as an empty string. CellaVisionProtocolDictionary builds note
 * text from these fields and parses text back into them. It uses IsEmpty and HasSlideComment to
 * decide which sections to write. Equality compares all six fields as strings, and ToString gives
 * a one-line summary.
 */
using System;
using System.Linq;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// This class is prepared for building or parsing the notes of com.cellavision.sample.CaEachSampleAnalysis.SampleNoteSerializable
    /// </summary>
    public class CellaVisionProtocolComment : IEquatable<CellaVisionProtocolComment>
    {
        /// <summary>
        /// Null and empty both count as empty, since the setters accept null.
        /// </summary>
        public bool IsEmpty
        {
            get { return string.IsNullOrEmpty(receivedComment)
                && string.IsNullOrEmpty(userComment)
                && string.IsNullOrEmpty(wbcComment)
                && string.IsNullOrEmpty(rbcComment)
                && string.IsNullOrEmpty(pltComment)
                && string.IsNullOrEmpty(bfComment)
                ; }
        }

        /// <summary>
        /// Only the four slide fields count, so received or user text alone leaves this false and
        /// no Slide section is written.
        /// </summary>
        public bool HasSlideComment
        {
            get { return !string.IsNullOrEmpty(wbcComment)
                || !string.IsNullOrEmpty(rbcComment)
                || !string.IsNullOrEmpty(pltComment)
                || !string.IsNullOrEmpty(bfComment)
                ; }
        }

        private string receivedComment = string.Empty;
        public string ReceivedComment
        {
            get { return receivedComment; }
            set { receivedComment = value; }
        }

        private string userComment = string.Empty;
        public string UserComment
        {
            get { return userComment; }
            set { userComment = value; }
        }

        private string wbcComment = string.Empty;
        public string WbcComment
        {
            get { return wbcComment; }
            set { wbcComment = value; }
        }

        private string rbcComment = string.Empty;
        public string RbcComment
        {
            get { return rbcComment; }
            set { rbcComment = value; }
        }

        private string pltComment = string.Empty;
        public string PltComment
        {
            get { return pltComment; }
            set { pltComment = value; }
        }

        private string bfComment = string.Empty;
        public string BfComment
        {
            get { return bfComment; }
            set { bfComment = value; }
        }

        public static bool operator == (CellaVisionProtocolComment obj1, CellaVisionProtocolComment obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator != (CellaVisionProtocolComment obj1, CellaVisionProtocolComment obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Compares fields with string ==, so the match is ordinal and case-sensitive. A null field
        /// equals only another null field and not an empty one, unlike IsEmpty, which treats the
        /// two alike.
        /// </summary>
        public bool Equals(CellaVisionProtocolComment other)
        {
            return !ReferenceEquals(other, null)
                && this.receivedComment == other.receivedComment
                && this.userComment == other.userComment
                && this.wbcComment == other.wbcComment
                && this.rbcComment == other.rbcComment
                && this.pltComment == other.pltComment
                && this.bfComment == other.bfComment;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as CellaVisionProtocolComment);
        }

        /// <summary>
        /// Hashes only userComment. Two equal instances share it, so their hashes agree, while
        /// instances that differ only in other fields get the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (userComment != null)
            {
                return userComment.GetHashCode();
            }
            return 0;
        }

        /// <summary>
        /// Joins the non-empty fields in fixed order with " &amp; ". For example, received "Late",
        /// an empty user comment and WBC "Few" give "Late &amp; Few".
        /// </summary>
        public override string ToString()
        {
            string[] all = {this.receivedComment, this.userComment, this.wbcComment,
                this.rbcComment, this.pltComment, this.bfComment};
            var not_empty_all = all.Where(c => !string.IsNullOrEmpty(c)).ToArray();
            return string.Join(" & ", not_empty_all);
        }
    }
}
