/*
 * Holds one value, fixed at construction, which ViewCacheBase.GetObject reads back after casting
 * each cache entry to this type.
 */
namespace LabXpertDmuClient
{
    /// <summary>
    /// 缓存容器对象。
    /// </summary>
    public class CacheContainerObject
    {
        private object data;

        public CacheContainerObject(object data)
        {
            this.data = data;
        }

        /// <summary>
        /// 缓存的数据。
        /// </summary>
        public object Data
        {
            get { return this.data; }
        }
    }
}
