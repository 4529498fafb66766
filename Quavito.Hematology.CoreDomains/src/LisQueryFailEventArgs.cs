/*
 * Holds the data for a failed analyzer query event: the analyzer, the query (which must not be
 * null), a hasASResponse flag and an order user state. All four are fixed at construction and
 * exposed read-only. The == and != operators go through ObjectHelper.Equals. Equals matches the
 * analyzer by reference, the query with AnalyzerQuery's == operator (which compares references
 * unless that type overloads it), the flag by value and the user state with object.Equals.
 * GetHashCode comes from the query alone.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CoreDomains
{
    public class LisQueryFailEventArgs : EventArgs, IEquatable<LisQueryFailEventArgs>
    {
        private IAnalyzer analyzer;
        private AnalyzerQuery query;
        private bool hasASResponse;
        private IOrderUserState orderUserState;

        internal LisQueryFailEventArgs(IAnalyzer srcAnalyzer,
            AnalyzerQuery srcQuery,
            bool srcHasASResponse,
            IOrderUserState srcIOrderUserState)
        {
            // Only the query is checked here; analyzer and orderUserState may be null and are
            // stored as given.
            if (srcQuery == null)
            {
                throw new ArgumentNullException("srcQuery");
            }

            this.analyzer = srcAnalyzer;
            this.query = srcQuery;
            this.hasASResponse = srcHasASResponse;
            this.orderUserState = srcIOrderUserState;
        }

        public IAnalyzer Analyzer
        {
            get
            {
                return this.analyzer;
            }
        }

        public AnalyzerQuery Query
        {
            get
            {
                return this.query;
            }
        }

        public bool HasASResponse
        {
            get
            {
                return this.hasASResponse;
            }
        }

        public IOrderUserState OrderUserState
        {
            get
            {
                return this.orderUserState;
            }
        }

        // <summary>
        // ==。
        // </summary>
        // <param name="obj1">一个对象。</param>
        // <param name="obj2">另一个对象。</param>
        // <returns>如果相等，返回 true</returns>
        public static bool operator ==(LisQueryFailEventArgs obj1, LisQueryFailEventArgs obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        // <summary>
        // !=。
        // </summary>
        // <param name="obj1">一个对象。</param>
        // <param name="obj2">另一个对象。</param>
        // <returns>如果不相等，返回 true</returns>
        public static bool operator !=(LisQueryFailEventArgs obj1, LisQueryFailEventArgs obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region IEquatable<LisQueryFailEventArgs> Members

        public bool Equals(LisQueryFailEventArgs other)
        {
            // A null argument compares unequal. This also covers the object override below, whose
            // as cast turns a non-matching type into null.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // object.Equals lets two null user states match, while the two analyzers must be the
            // same instance rather than merely equal objects.
            return (object.ReferenceEquals(this.analyzer, other.analyzer) &&
                this.query == other.query &&
                this.hasASResponse == other.hasASResponse &&
                object.Equals(this.orderUserState, other.orderUserState));
        }

        #endregion

        public override bool Equals(object obj)
        {
            return this.Equals(obj as LisQueryFailEventArgs);
        }

        public override int GetHashCode()
        {
            // Hashing only the query keeps the hash independent of the other fields. The
            // constructor keeps the query non-null, so this branch is the one reached after normal
            // construction.
            if (this.query != null)
            {
                return this.query.GetHashCode();
            }

            return 0;
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "LisQueryFailEventArgs(analyzer={0}, query={1}, hasASResponse={2}, orderUserState={3})",
                this.analyzer, this.query, this.hasASResponse, this.orderUserState);
        }
    }
}
