/*
 * Holds the analyzer identifiers related to a sample order and gives the state value equality: ==,
 * != and Equals treat two instances as equal when CollectionAdditory.UniqueCollectionEquals
 * accepts their identifier lists.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Repositories;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.Applications
{
    internal class OrderUserState: IOrderUserState, IEquatable<OrderUserState>
    {
        private List<string> sampleRelatedAnalyzerIdentifiers = new List<string>();

        public OrderUserState()
        {
            // empty
        }

        /// <summary>
        /// Rejects null here, although the SampleRelatedAnalyzerIdentifiers setter accepts it;
        /// GetHashCode and ToString both handle a null list.
        /// </summary>
        public OrderUserState(List<string> srcSampleRelatedAnalyzerIdentifiers)
        {
            if (srcSampleRelatedAnalyzerIdentifiers == null)
            {
                throw new ArgumentNullException("srcSampleRelatedAnalyzerIdentifiers");
            }

            // The list is stored as given, so later changes the caller makes to it show up in this
            // state.
            sampleRelatedAnalyzerIdentifiers = srcSampleRelatedAnalyzerIdentifiers;
        }

        public List<string> SampleRelatedAnalyzerIdentifiers
        {
            get
            {
                return sampleRelatedAnalyzerIdentifiers;
            }
            set
            {
                sampleRelatedAnalyzerIdentifiers = value;
            }
        }

        public static bool operator ==(OrderUserState obj1, OrderUserState obj2) 
        {
            // Both operators defer to ObjectHelper.Equals rather than comparing references.
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(OrderUserState obj1, OrderUserState obj2) 
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(OrderUserState other)
        {
            // A null argument is never equal to an instance.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return CollectionAdditory.UniqueCollectionEquals(sampleRelatedAnalyzerIdentifiers, other.sampleRelatedAnalyzerIdentifiers);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as OrderUserState);
        }

        public override int GetHashCode()
        {
            // The hash is the list count, 0 for a null list; e.g. ["A","B"] gives 2. Changing the
            // list changes the hash, so an instance used as a dictionary key must keep its list
            // unchanged.
            return sampleRelatedAnalyzerIdentifiers == null ? 0 : sampleRelatedAnalyzerIdentifiers.Count;
        }

        public override string ToString()
        {
            // Joins the identifiers with "+", e.g. ["A1","A2"] gives
            // OrderUserState(sampleRelatedAnalyzerIdentifiers=A1+A2); a null list prints nothing
            // after the equals sign.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "OrderUserState(sampleRelatedAnalyzerIdentifiers={0})",
                sampleRelatedAnalyzerIdentifiers == null ? string.Empty:
                    string.Join("+", sampleRelatedAnalyzerIdentifiers));
        }
    }
}
