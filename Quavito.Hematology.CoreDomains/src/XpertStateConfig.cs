/*
 * Stores a single Xpert state string through the config service. ToStoreObject puts the state into
 * a dictionary under the key "XpertState", and ToConfigObject reads the same key back into the
 * property. HCP.NotifyState creates one of these with "Idle" or "Busy" and gives it to
 * ConfigKeeper to write out.
 */
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 关于Xpert状态的转换类
    /// </summary>
    public class XpertStateConfig : IConfigData
    {
        /// <summary>
        /// Index 0 is the only key. Both conversion methods use it, so writing and reading always
        /// agree on the key name.
        /// </summary>
        private static readonly string[] fieldmaps = { "XpertState" };

        /// <summary>
        /// Returned as TemplateName, which the config service can use to choose the storage
        /// template.
        /// </summary>
        private readonly string templateName = "XpertStateConfig";

        private string xpertState = string.Empty;
     
        /// <summary>
        /// 构造XpertStateConfig实例。
        /// </summary>
        public XpertStateConfig(string state)
        {
            // 初始化状态
            this.XpertState = state;
        }

        #region IConfigData成员

        /// <summary>
        /// 返回模板名称。
        /// </summary>
        public string TemplateName
        {
            get
            {
                return this.templateName;
            }
        }

        /// <summary>
        /// Xpert状态。
        /// </summary>
        public string XpertState
        {
            get
            {
                return this.xpertState;
            }

            set
            {
                this.xpertState = value;
            }
        }

        /// <summary>
        /// 转换为存储格式对象。
        /// </summary>
        /// <returns>转换后的存储格式对象。</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary store = new ConfigStoreDictionary();

            // Each call builds a new dictionary with exactly one node that holds the current state
            // text.
            store.Add(XpertStateConfig.fieldmaps[0], new ConfigNode(this.XpertState));

            return store;
        }

        /// <summary>
        /// 从存储格式对象中恢复配置数据。
        /// </summary>
        /// <param name="storeObject">存储格式对象。</param>
        /// <returns>是否恢复成功，存储格式对象为空则返回false。</returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            // A null store returns false and leaves the current state unchanged.
            if (null == storeObject)
            {
                return false;
            }

            // The state text is read from the ValueNode of the entry stored under the same key
            // that ToStoreObject writes.
            XpertState = storeObject[XpertStateConfig.fieldmaps[0]].ValueNode;

            return true;
        }
        #endregion

    }
}
