/*
 * Maps version strings to factories that build serialization field lists. CreateSerializeFields
 * looks up the requested or current version first, then InnerNewestVersion, and returns an empty
 * list when neither is registered. Each call runs the factory again, so callers get a new list
 * they can change.
 */
using System;
using System.Collections.Generic;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 打印对象的内部版本管理：按版本号登记各版本的序列化字段表
    /// </summary>
    public class ObjectInnerVersion
    {
        private readonly Dictionary<string, Func<List<SerialFieldInfo>>> historyVersions =
            new Dictionary<string, Func<List<SerialFieldInfo>>>();

        public string InnerCurrentVersion { get; set; }

        public string InnerNewestVersion { get; set; }

        public bool HasHistoryVersions
        {
            get { return historyVersions.Count > 0; }
        }

        public void AddHistoryVersions(string version, Func<List<SerialFieldInfo>> createFields)
        {
            // Registering the same version again replaces the earlier factory.
            historyVersions[version] = createFields;
        }

        public List<SerialFieldInfo> CreateSerializeFields()
        {
            return CreateSerializeFields(InnerCurrentVersion);
        }

        /// <summary>
        /// 未登记的版本按最新版本的字段表处理
        /// </summary>
        public List<SerialFieldInfo> CreateSerializeFields(string objVersion)
        {
            Func<List<SerialFieldInfo>> createFields;
            // Example: with version "3" unregistered and newest "5" registered, the fields for "5"
            // are returned. A null version skips the first lookup.
            if ((objVersion != null && historyVersions.TryGetValue(objVersion, out createFields))
                || (InnerNewestVersion != null && historyVersions.TryGetValue(InnerNewestVersion, out createFields)))
            {
                return createFields();
            }
            return new List<SerialFieldInfo>();
        }

        /// <summary>
        /// 版本字段，名称与InnerCurrentVersion属性相同
        /// </summary>
        public SerialFieldInfo GetVersionSerializeField()
        {
            // The current version is the value and the newest version is the default.
            return new SerialFieldInfo("InnerCurrentVersion", typeof(string), InnerCurrentVersion, InnerNewestVersion);
        }
    }
}
