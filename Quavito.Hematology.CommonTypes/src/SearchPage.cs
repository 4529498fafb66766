namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// The SearchPage class.
    /// </summary>
    public class SearchPage : IEquatable<SearchPage>
    {
        /// <summary>
        /// count per page
        /// </summary>
        private int count;

        /// <summary>
        /// offset
        /// </summary>
        private int offset;

        /// <summary>
        /// Gets or sets a value of count.
        /// count per page
        /// </summary>
        public int Count
        {
            get
            {
                // Number of records to return, copied from the page size. Nothing here checks its
                // range.
                return this.count;
            }

            set
            {
                this.count = value;
            }
        }

        /// <summary>
        /// Gets or sets a value of offset.
        /// offset number of count
        /// </summary>
        public int Offset
        {
            get
            {
                // Zero-based index of the first record to return, e.g. 40 for the third page of
                // 20.
                return this.offset;
            }

            set
            {
                this.offset = value;
            }
        }

        public static bool operator ==(SearchPage obj1, SearchPage obj2)
        {
            return ObjectHelper.Equals<SearchPage>(obj1, obj2);
        }

        public static bool operator !=(SearchPage obj1, SearchPage obj2)
        {
            return !ObjectHelper.Equals<SearchPage>(obj1, obj2);
        }

        public bool Equals(SearchPage other)
        {
            // Equality is by value over count and offset.
            return !object.ReferenceEquals(other, null) && this.count == other.count && this.offset == other.offset;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as SearchPage);
        }

        public override int GetHashCode()
        {
            // Only the offset feeds the hash, which stays consistent with Equals because equal
            // pages share an offset.
            return this.offset;
        }

        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "SearchPage(count={0}, offset={1})",
                this.count,
                this.offset);
        }
    }
}
