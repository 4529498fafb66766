using System.Collections.Generic;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 集合差异对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CollectionDiff<T> where T : class
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CollectionDiff&lt;T&gt;"/> class.
        /// </summary>
        public CollectionDiff()
        {
            // All three lists start out empty, so a new diff can be filled and read without null
            // checks.
            this.IncreaseObjects = new List<T>();
            this.DeleteObjects = new List<T>();
            this.UpdateObjects = new List<CollectionUpdateDiffObject<T>>();
        }

        /// <summary>
        /// 增加的对象
        /// </summary>
        public List<T> IncreaseObjects { get; set; }

        /// <summary>
        /// 删除的对象
        /// </summary>
        public List<T> DeleteObjects { get; set; }

        /// <summary>
        /// 更新的对象
        /// </summary>
        public List<CollectionUpdateDiffObject<T>> UpdateObjects { get; set; }
    }

    /// <summary>
    /// 集合更新差异对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CollectionUpdateDiffObject<T> where T : class
    {
        /// <summary>
        /// 旧对象引用
        /// </summary>
        /// <value>The old object.</value>
        public T OldObject { get; set; }

        /// <summary>
        /// 新对象的引用
        /// </summary>
        /// <value>The new object.</value>
        public T NewObject { get; set; }
    }
}
