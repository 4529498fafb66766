/*
 * Two nested helpers: a holder for an order's rack, tube and serial number that compares by those
 * three values, and a shared equality comparer for LisCodeElement that matches on code id, name
 * and system. Each helper's hash reads one field that its equality also checks, so equal objects
 * always hash alike.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Quavito.Hematology.LisServicePlatform;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    public partial class LisObjectConvertorBase
    {
        internal class LisOrderParameters
        {
            private int? rackID;
            private int? tubeID;
            /// <summary>
            /// Starts empty rather than null, so a new instance hashes the empty string and prints
            /// an empty lsn.
            /// </summary>
            private string orderSerialNo = string.Empty;

            public int? RackID
            {
                get { return rackID; }
                set { rackID = value; }
            }

            public int? TubeID
            {
                get { return tubeID; }
                set { tubeID = value; }
            }

            public string OrderSerialNo
            {
                get { return orderSerialNo; }
                set { orderSerialNo = value; }
            }

            /// <summary>
            /// Both operators defer to ObjectHelper.Equals, so their null handling is whatever that
            /// helper does, not the instance Equals below.
            /// </summary>
            public static bool operator == (LisOrderParameters obj1, LisOrderParameters obj2)
            {
                return ObjectHelper.Equals<LisOrderParameters> (obj1, obj2);
            }

            public static bool operator != (LisOrderParameters obj1, LisOrderParameters obj2)
            {
                return !ObjectHelper.Equals<LisOrderParameters> (obj1, obj2);
            }

            public bool Equals (LisOrderParameters other)
            {
                if (ReferenceEquals (other, null)) {
                    return false;
                }

                // Lifted nullable comparison: two null IDs count as equal, while a null and a set
                // value do not.
                return rackID == other.rackID
                    && tubeID == other.tubeID
                    && orderSerialNo == other.orderSerialNo;
            }

            public override bool Equals (object obj)
            {
                return Equals (obj as LisOrderParameters);
            }

            /// <summary>
            /// Only the serial number is hashed, which is enough because Equals requires it to
            /// match. Orders that differ only in rack or tube share a bucket.
            /// </summary>
            public override int GetHashCode ()
            {
                return orderSerialNo != null ? orderSerialNo.GetHashCode () : 0;
            }

            public override string ToString ()
            {
                // For rack 3, tube 7 and serial A1 this gives "(pos=3-7, lsn=A1)". A null ID
                // prints as nothing, giving "pos=-7".
                return string.Format (CultureInfo.CurrentCulture, "(pos={0}-{1}, lsn={2})", rackID, tubeID, orderSerialNo);
            }
        }

        private class LisCodeEqualityComparer : IEqualityComparer<LisCodeElement>
        {
            /// <summary>
            /// One stateless instance is created eagerly and shared by every caller.
            /// </summary>
            private static LisCodeEqualityComparer instance = new LisCodeEqualityComparer ();

            public static LisCodeEqualityComparer Instance
            {
                get { return instance; }
            }

            public bool Equals (LisCodeElement obj1, LisCodeElement obj2)
            {
                // The same reference, including two nulls, is equal before any field is read.
                if (ReferenceEquals (obj1, obj2)) {
                    return true;
                }

                if (ReferenceEquals (obj1, null) || ReferenceEquals (obj2, null)) {
                    return false;
                }

                return obj1.CodeId == obj2.CodeId
                    && obj1.CodeName == obj2.CodeName
                    && obj1.CodeSystem == obj2.CodeSystem;
            }

            public int GetHashCode (LisCodeElement obj)
            {
                // Hashing CodeId alone stays consistent with Equals, which requires CodeId to
                // match. A null element hashes to 0.
                return obj != null ? obj.CodeId.GetHashCode () : 0;
            }
        }
    }
}
