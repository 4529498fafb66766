/*
 * Shared IEqualityComparer that lets IList<T> values act as keys in hashed collections. Equals
 * settles identical references and nulls itself and leaves element comparison to
 * CollectionAdditory.UniqueCollectionEquals. GetHashCode looks only at the list length.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.Utility {
    /// <summary>
    /// IList<T>比较器
    /// </summary>
    /// <typeparam name="T">集合元素类型</typeparam>
    public class CollectionEqualityComparer<T> : IEqualityComparer<IList<T>>
    {
        /// <summary>
        /// 全局实例
        /// </summary>
        public static CollectionEqualityComparer<T> Instance
        {
            get
            {
                return CollectionEqualityComparer<T>.instance;
            }
        }

        #region IEqualityComparer<IList<T>> Members
        /// <summary>
        /// 比较两个集合中的元素是否一一对应
        /// </summary>
        /// <param name="obj1">集合对象1</param>
        /// <param name="obj2">集合对象2</param>
        /// <returns>true相等，false不等</returns>
        /// <remarks>
        /// 不能用泛型方法实现这个接口，因为泛型方法无法满足接口的要求
        /// </remarks>
        public bool Equals(IList<T> obj1, IList<T> obj2)
        {
            // The same reference, including both being null, is equal before any element work is
            // done.
            if (object.ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            if (object.ReferenceEquals(obj1, null) || object.ReferenceEquals(obj2, null))
            {
                return false;
            }

            // Both lists are non-null here, so the helper never receives a null argument from this
            // method.
            return CollectionAdditory.UniqueCollectionEquals(obj1, obj2);
        }

        /// <summary>
        /// 获取集合的哈希散列值
        /// </summary>
        /// <param name="obj">集合对象</param>
        /// <returns>集合的哈希散列值</returns>
        public int GetHashCode(IList<T> obj)
        {
            if (!object.ReferenceEquals(obj, null))
            {
                // Hashing by Count alone means lists of equal length share a hash and are told
                // apart only by Equals; for example [1,2] and [3,4] both hash to 2, and a null
                // list hashes to 0 like an empty one.
                return obj.Count;
            }

            return 0;
        }

        #endregion IEqualityComparer<IList<T>> Members

        /// <summary>
        /// 全局实例
        /// </summary>
        private static CollectionEqualityComparer<T> instance = new CollectionEqualityComparer<T>();
    }
}
