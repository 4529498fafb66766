/*
 * Groups the tube flow-number entries of one rack under a rack number. Equality ignores the order
 * of entries, and the entries are deep-copied wherever they pass through the property. The
 * FlowNoInfos property clones every entry on the way in and on the way out, so the private list is
 * reached only through copies; Clone and Equals both go through that property and so also work on
 * fresh copies. Rack equality combines the rack number with a set-style comparison of entries,
 * which relies on TubeFlowNoInfo's own Equals and GetHashCode through a private comparer.
 * TubeFlowNoInfo compares all three of its strings but hashes only on Identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.Serialization;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = Namespaces.DEFAULT)]
    public class RackFlowNos : ICloneable, IEquatable<RackFlowNos>
    {
        /// <summary>
        /// May be null, which the property passes through in both directions instead of turning it
        /// into an empty list.
        /// </summary>
        List<TubeFlowNoInfo> flowNoInfos;
        [DataMember]
        public string RackNo 
        {
            get;
            set;
        }
        [DataMember]
        public List<TubeFlowNoInfo> FlowNoInfos
        {
            get
            {
                if (flowNoInfos == null)
                {
                    return null;
                }
                // Each call returns a new list of cloned entries, so editing the result or its
                // items leaves this rack unchanged.
                List<TubeFlowNoInfo> ret = new List<TubeFlowNoInfo>();
                flowNoInfos.ForEach(a => ret.Add((TubeFlowNoInfo)a.Clone()));
                return ret;
            }
            set
            {
                if (value == null)
                {
                    flowNoInfos = null;
                    return;
                }
                var tmp = new List<TubeFlowNoInfo>();
                value.ForEach(a => tmp.Add((TubeFlowNoInfo)a.Clone()));
                flowNoInfos = tmp;
            }
        }

        public static bool operator ==(RackFlowNos obj1, RackFlowNos obj2)
        {
            return ObjectHelper.Equals<RackFlowNos>(obj1, obj2);
        }

        public static bool operator !=(RackFlowNos obj1, RackFlowNos obj2)
        {
            return !ObjectHelper.Equals<RackFlowNos>(obj1, obj2);
        }

        #region ICloneable 成员

        #region IEquatable<RackFlowNos> 成员
        /// <summary>
        /// Assigning FlowNoInfos from its own getter copies the entries twice: once out of this
        /// instance and again into the new one.
        /// </summary>
        public object Clone()
        {
            return new RackFlowNos()
            {
                RackNo = RackNo,
                FlowNoInfos = FlowNoInfos
            };
        }

        public bool Equals(RackFlowNos other)
        {
            // This uses the overloaded == operator, so the null check is decided by
            // ObjectHelper.Equals.
            if (null == other)
            {
                return false;
            }

            return RackNo == other.RackNo &&
                FlowNosEquals(FlowNoInfos, other.FlowNoInfos);
        }
        #endregion

        #endregion

        #region Object

        public override bool Equals(object obj)
        {
            return this.Equals(obj as RackFlowNos);
        }

        /// <summary>
        /// Hashes the rack number only and falls back to 0 when it is null or empty. Equal racks
        /// share a rack number, so this agrees with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            if (!string.IsNullOrEmpty(RackNo))
            {
                return RackNo.GetHashCode();
            }
            else
            {
                return 0;
            }
        }

        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "RackFlowNos(RackNo={0})",
                this.RackNo);
        }

        #endregion Object

        private bool FlowNosEquals(List<TubeFlowNoInfo> first,
            List<TubeFlowNoInfo> second)
        {
            // Both getters return new lists, so this reference check succeeds only when both sides
            // are null.
            if (first == second)
            {
                return true;
            }

            if (first == null || second == null)
            {
                return false;
            }

            if (first.Count != second.Count)
            {
                return false;
            }
            // Intersect yields the distinct entries of first that also occur in second, so order
            // is ignored: [A, B] against [B, A] gives {A, B}, count 2, and matches. A list holding
            // the same entry twice yields fewer distinct items than its count. For example, [A, A]
            // against [A, A] gives {A}, count 1, which is not 2, so the lists do not match.
            var tmp = first.Intersect(second, new TubeFlowNoInfoComparer());
            return tmp.Count() == first.Count;

        }

        private class TubeFlowNoInfoComparer : IEqualityComparer<TubeFlowNoInfo>
        {
            #region IEqualityComparer<TubeFlowNoInfo>成员
            public bool Equals(TubeFlowNoInfo x, TubeFlowNoInfo y)
            {
                return x.Equals(y);
            }

            public int GetHashCode(TubeFlowNoInfo obj)
            {
                return obj.GetHashCode();
            }
            #endregion

        }
    }

    [DataContract(Namespace = Namespaces.DEFAULT)]
    public class TubeFlowNoInfo : ICloneable, IEquatable<TubeFlowNoInfo>
    {
        [DataMember]
        public string Identifier { get; set; }

        [DataMember]
        public string TubeNo { get; set; }

        [DataMember]
        public string FlowNo { get; set; }

        public static bool operator ==(TubeFlowNoInfo obj1, TubeFlowNoInfo obj2)
        {
            return ObjectHelper.Equals<TubeFlowNoInfo>(obj1, obj2);
        }

        public static bool operator !=(TubeFlowNoInfo obj1, TubeFlowNoInfo obj2)
        {
            return !ObjectHelper.Equals<TubeFlowNoInfo>(obj1, obj2);
        }

        #region ICloneable 成员

        #region IEquatable<TubeFlowNoInfo> 成员
        public object Clone()
        {
            return new TubeFlowNoInfo()
            {
                Identifier = Identifier,
                TubeNo = TubeNo,
                FlowNo = FlowNo,
            };
        }

        public bool Equals(TubeFlowNoInfo other)
        {
            if (null == other)
            {
                return false;
            }

            return Identifier == other.Identifier &&
                TubeNo == other.TubeNo &&
                FlowNo == other.FlowNo;
        }
        #endregion

        #endregion

        #region Object

        public override bool Equals(object obj)
        {
            return this.Equals(obj as TubeFlowNoInfo);
        }

        /// <summary>
        /// Entries with equal strings have equal Identifiers, so this hash stays consistent with
        /// Equals. Null and empty Identifiers both map to 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (!string.IsNullOrEmpty(Identifier))
            {
                return Identifier.GetHashCode();
            }
            else
            {
                return 0;
            }
        }

        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "TubeFlowNoInfo(Identifier={0})",
                this.Identifier);
        }

        #endregion Object
    }
}
