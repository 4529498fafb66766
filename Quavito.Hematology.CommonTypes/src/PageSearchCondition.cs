/*
 * Holds the paging state of a search and turns it into a SearchPage window of count and offset.
 * The total page and record counts count toward equality but play no part in the window. Equality
 * and the == and != operators compare all four numbers.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// The PageSearchCondition class.
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class PageSearchCondition : IEquatable<PageSearchCondition>
    {
        /// <summary>
        /// Gets or sets CurQueryPageNum.
        /// </summary>
        [DataMember]
        public int CurQueryPageNum
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets CurQueryTotalPageCount.
        /// </summary>
        [DataMember]
        public int CurQueryTotalPageCount
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets CurQueryTotalRecordCount.
        /// </summary>
        [DataMember]
        public int CurQueryTotalRecordCount
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets PerPageCount.
        /// </summary>
        [DataMember]
        public int PerPageCount
        {
            get;
            set;
        }

        public static bool operator ==(PageSearchCondition obj1, PageSearchCondition obj2)
        {
            return ObjectHelper.Equals<PageSearchCondition>(obj1, obj2);
        }

        public static bool operator !=(PageSearchCondition obj1, PageSearchCondition obj2)
        {
            return !ObjectHelper.Equals<PageSearchCondition>(obj1, obj2);
        }

        /// <summary>
        /// Retrieves the search page.
        /// </summary>
        /// <returns>Return search page, or null if the condition is invalid.</returns>
        public SearchPage RetrieveSearchPage()
        {
            // A page size of zero or less gives no valid window, so null is returned and callers
            // must check for it.
            if (this.PerPageCount <= 0)
            {
                return null;
            }

            // Page numbers are 1-based, so zero or a negative number also gives null.
            if (this.CurQueryPageNum <= 0)
            {
                return null;
            }

            // With PerPageCount 20 and CurQueryPageNum 3, the offset is (3 - 1) * 20 = 40, which
            // skips pages 1 and 2.
            return new SearchPage()
                {
                    Count = this.PerPageCount,
                    Offset = (this.CurQueryPageNum - 1) * this.PerPageCount
                };
        }

        public bool Equals(PageSearchCondition other)
        {
            // Null is never equal; otherwise all four properties must match.
            return !object.ReferenceEquals(other, null) && this.CurQueryPageNum == other.CurQueryPageNum &&
                this.CurQueryTotalPageCount == other.CurQueryTotalPageCount &&
                this.CurQueryTotalRecordCount == other.CurQueryTotalRecordCount &&
                this.PerPageCount == other.PerPageCount;
        }

        public override bool Equals(object obj)
        {
            // An argument of any other type becomes null through the as cast and so compares
            // unequal.
            return this.Equals(obj as PageSearchCondition);
        }

        public override int GetHashCode()
        {
            // Only PerPageCount is hashed. Equal conditions always share it, so the hash stays
            // consistent with Equals.
            return this.PerPageCount;
        }

        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "PageSearchCondition(CurQueryPageNum={0}, CurQueryTotalPageCount={1}, CurQueryTotalRecordCount={2}, PerPageCount={3})",
                this.CurQueryPageNum,
                this.CurQueryTotalPageCount,
                this.CurQueryTotalRecordCount,
                this.PerPageCount);
        }
    }
}
