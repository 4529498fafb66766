/*
 * Orders strings by ordinal comparison that ignores case, through one shared comparer reached via
 * Instance. Null sorts before any non-null string, and two nulls compare equal.
 */
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.Utility
{
    public sealed class CaseInsensitiveStringComparer : IComparer<string>
    {
        static CaseInsensitiveStringComparer instance;

        CaseInsensitiveStringComparer() { }

        public static CaseInsensitiveStringComparer Instance
        {

            get
            {
                if (instance == null)
                {
                    instance = new CaseInsensitiveStringComparer();
                }
                return instance;
            }

        }

        #region IComparer<string> 成员

        /// <summary>
        /// Because the interface is implemented explicitly, Compare can only be called through an
        /// IComparer&lt;string&gt; reference. For example, "abc" against "ABD" gives a negative
        /// result.
        /// </summary>
        int IComparer<string>.Compare(string left, string right)
        {
            if (left == null && right == null)
            {
                return 0;
            }

            if (left == null)
            {
                return -1;
            }

            if (right == null)
            {
                return 1;
            }

            return string.Compare(left, right, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }

}
