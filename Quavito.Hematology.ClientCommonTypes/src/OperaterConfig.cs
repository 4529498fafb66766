/*
 * Holds the analyzer a client is bound to and a flow line name, converting both to and from a
 * ConfigStoreDictionary under the keys BindingFlowLine and FlowLineName. The constructor calls
 * ConfigKeeper.GetConfigData with this instance once the base constructor has run, so loading
 * happens during construction. It passes the same file name constant as ClientViewConfig, so both
 * classes depend on that one value.
 */
using System;
using Quavito.Hematology.ConfigService;
using System.Diagnostics.CodeAnalysis;

namespace Quavito.Hematology.ClientCommonTypes
{
    /// <summary>
    /// Describle the current operator relational configuration
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:验证公共方法的参数", Justification = "<挂起>")]
    public sealed class OperaterConfig :
        BaseConfigDataWithFile
    {
        public const string ConfigTemplateName = "OperaterConfig";

        public OperaterConfig()
            : base(OperaterConfig.ConfigTemplateName, ConfigKeepFileWords.ClientViewConfigFileName)
        {
            ConfigKeeper.GetConfigData(this.ConfigFileType, this);
        }

        /// <summary>
        /// Index 0 maps to bindingAnalyzer and index 1 to flowLineName, and both conversion methods
        /// rely on this order.
        /// </summary>
        private static string[] fieldmap = { "BindingFlowLine", "FlowLineName" };

        private string bindingAnalyzer = string.Empty;
        /// <summary>
        /// Gets or sets the bindingflowline's name,
        /// equals FlowLine32 or FlowLine64 
        /// </summary>
        public string BindingAnalyzer
        {
            get { return this.bindingAnalyzer; }
            set { this.bindingAnalyzer = value; }
        }

        /// <summary>
        /// 这个字段暂时没用, 设计此字段是因为想在一台电脑绑定两条流水线，但是功能到目前为止还没有实现
        /// </summary>
        private string flowLineName = string.Empty;
        public string FlowLineName
        {
            get { return this.flowLineName; }
            set { this.flowLineName = value; }
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary retDic = new ConfigStoreDictionary();
            retDic.Add(fieldmap[0], new ConfigNode(this.bindingAnalyzer));
            retDic.Add(fieldmap[1], new ConfigNode(this.flowLineName));
            return retDic;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }
            // Both values are copied as raw strings with no validation, and the method returns
            // true whenever the dictionary is not null.
            this.bindingAnalyzer = storeObject[fieldmap[0]].ValueNode;
            this.flowLineName = storeObject[fieldmap[1]].ValueNode;
            return true;
        }
    }

}
