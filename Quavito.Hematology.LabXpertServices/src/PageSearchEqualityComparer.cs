/*
 * Compares searches by value through one shared static instance. Two PageSearch objects match when
 * PageSearchConditionEqualityComparer finds their conditions equal and their CurSearchGuid strings
 * are equal. The hash comes from the GUID string alone, so searches that differ only in paging
 * land in the same bucket.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes.SampleManagement;

namespace Quavito.Hematology.LabXpertServices
{
    public class PageSearchEqualityComparer : IEqualityComparer<PageSearch>
    {
        private static PageSearchEqualityComparer instance = new PageSearchEqualityComparer();

        public static PageSearchEqualityComparer Instance
        {
            get
            {
                return PageSearchEqualityComparer.instance;
            }
        }

        public bool Equals(PageSearch obj1, PageSearch obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }
            if (ReferenceEquals(obj1, null) || ReferenceEquals(obj2, null))
            {
                return false;
            }

            PageSearchConditionEqualityComparer conditionComparer = PageSearchConditionEqualityComparer.Instance;
            return conditionComparer.Equals(obj1.Condition, obj2.Condition)
                 && obj1.CurSearchGuid == obj2.CurSearchGuid;
        }

        public int GetHashCode(PageSearch obj)
        {
            // A null search hashes like an empty GUID string, and a null GUID hashes to 0.
            string text = obj == null ? string.Empty : obj.CurSearchGuid;
            return text == null ? 0 : text.GetHashCode();
        }
    }
}
