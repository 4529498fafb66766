/*
 * Maps the RunWhenStart flag to the "SetStartup" node in the user settings store. ToStoreObject
 * writes the flag as text and ToConfigObject parses it back. The constructor loads the stored
 * value at once, so each new instance reflects the store and construction throws if loading fails;
 * IsNeedCloseExamUnit and DepolyTransmitUnit both rely on this. Setting RunWhenStart changes only
 * this object until UpdateConfig is called.
 */
namespace Quavito.Hematology.CommonType
{
    using System;
    using Quavito.Hematology.ConfigService;
    
    /// <summary>
    /// 启动设置
    /// </summary>
    /// <remarks>内部数据类型与读取时数据类型相同</remarks>
    internal class StartUpSetConfig : BaseConfigData
    {
        /// <summary>
        /// 配置参数与XML中节点的映射
        /// </summary>
        private static readonly string[] fieldmap = new string[]
        {
            "SetStartup",
        };

        private bool runWhenStart;

        public bool RunWhenStart
        {
            get { return this.runWhenStart; }
            set { this.runWhenStart = value; }
        }

        public StartUpSetConfig()
            : base("StartUpSetConfig")
        {
            // Each new instance reads the current stored value from the user settings store and throws
            // if the read fails.
            if (!ConfigKeeper.GetConfigData(ConfigType.UserSetConfig, this))
            {
                throw new InvalidOperationException("Read StartUpSetConfig fail.");
            }
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            var configStoreDictionary = new ConfigStoreDictionary();

            // bool.ToString writes "True" or "False", which bool.TryParse reads back without
            // regard to case.
            configStoreDictionary.Add(fieldmap[0], new ConfigNode(this.runWhenStart.ToString()));

            return configStoreDictionary;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // If parsing fails, TryParse sets runWhenStart to false and the method returns false.
            // For example, the text "yes" leaves the flag false.
            if (!bool.TryParse(storeObject[fieldmap[0]].ValueNode, out this.runWhenStart))
            {
                return false;
            }

            return true;
        }
    }    
}
