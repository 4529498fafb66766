/*
 * Compares paging conditions by value through one shared static instance. Two conditions are equal
 * when page number, total page count, total record count and page size all match. The hash uses
 * only the record count, which equal conditions always share.
 */
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
    public class PageSearchConditionEqualityComparer : IEqualityComparer<PageSearchCondition>
    {
        private static PageSearchConditionEqualityComparer instance = new PageSearchConditionEqualityComparer();

        public static PageSearchConditionEqualityComparer Instance
        {
            get
            {
                return PageSearchConditionEqualityComparer.instance;
            }
        }

        public bool Equals(PageSearchCondition obj1, PageSearchCondition obj2)
        {
            // The same reference, including two nulls, counts as equal before any field is read.
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }
            if (ReferenceEquals(obj1, null) || ReferenceEquals(obj2, null))
            {
                return false;
            }

            return obj1.CurQueryPageNum == obj2.CurQueryPageNum
                && obj1.CurQueryTotalPageCount == obj2.CurQueryTotalPageCount
                && obj1.CurQueryTotalRecordCount == obj2.CurQueryTotalRecordCount
                && obj1.PerPageCount == obj2.PerPageCount;
        }

        /// <summary>
        /// Example: a null condition hashes to 0, and any condition with 250 total records hashes
        /// to 250 whatever page it is on.
        /// </summary>
        public int GetHashCode(PageSearchCondition obj)
        {
            return obj == null ? 0 : obj.CurQueryTotalRecordCount;
        }
    }
}
