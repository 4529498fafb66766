/*
 * Compares lists element by element, in order, using TItem's default equality, so lists can serve
 * as keys in hashed collections; two null lists count as equal.
 */
using System.Collections.Generic;
using System.Linq;
namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// List<TItem>相等类，用于比较List相等性
    /// </summary>
    /// <typeparam name="TItem">List类的泛型参数类型</typeparam>
    public class ListEqualityComparer<TItem> : IEqualityComparer<IList<TItem>>
    {
        /// <summary>
        /// 用于比较列表内的项是否相等
        /// </summary>
        /// <param name="obj1">需要比较的第一个列表</param>
        /// <param name="obj2">需要比较的第二个列表</param>
        /// <returns>true表示两个列表的相应项相等；否则为false</returns>
        public bool Equals(IList<TItem> obj1, IList<TItem> obj2)
        {
            if (object.ReferenceEquals(obj1, obj2))
            {
                return true;
            }
            if (object.ReferenceEquals(obj1, null) || object.ReferenceEquals(obj2, null))
            {
                return false;
            }
            // Order matters: {1,2} and {2,1} are not equal, and lists of different lengths are
            // never equal.
            return obj1.SequenceEqual(obj2);
        }

        /// <summary>
        /// 用于返回List列表的Hash码
        /// </summary>
        /// <param name="obj">需要获得Hash码的列表</param>
        /// <returns>列表的Hash码值</returns>
        public int GetHashCode(IList<TItem> obj)
        {
            // Equal lists always have equal counts, so using Count keeps hashing consistent with
            // Equals. Every list of one length shares a hash, so {1,2} and {2,1} both give 2.
            return object.ReferenceEquals(obj, null) ? 0 : obj.Count;
        }
    }
}
