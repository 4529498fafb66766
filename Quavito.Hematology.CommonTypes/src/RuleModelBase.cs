/*
 * Base for the rule model types, carrying a rule model ID, a related node ID and a related
 * configuration group, all three serialised as data members. The parameterless and one-argument
 * constructors set unsupplied links to empty strings. DataContractSerializer builds objects
 * without running constructors, so deserialised instances have only what the data supplies.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 规则模型基类
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public class RuleModelBase
    {
        /// <summary>
        /// 规则模型ID
        /// </summary>
        private string ruleModelID;

        /// <summary>
        /// 关联节点ID
        /// </summary>
        private string relatedNodeID;

        /// <summary>
        /// 关联配置组
        /// </summary>
        private string relateCfgGroup;

        /// <summary>
        /// 初始化RuleModelBase实例
        /// </summary>
        public RuleModelBase()
        {
            this.ruleModelID = string.Empty;
            this.relatedNodeID = string.Empty;
            this.relateCfgGroup = string.Empty;
        }

        /// <summary>
        /// 初始化RuleModelBase实例
        /// </summary>
        /// <param name="srcRuleModelID">使用规则类型</param>
        public RuleModelBase(string srcRuleModelID)
        {
            // srcRuleModelID is stored as given, null included; only the two links get empty
            // defaults.
            this.ruleModelID = srcRuleModelID;
            this.relatedNodeID = string.Empty;
            this.relateCfgGroup = string.Empty;
        }

        /// <summary>
        /// 初始化RuleModelBase实例
        /// </summary>
        /// <param name="srcRuleModelID">使用规则类型</param>
        /// <param name="srcRelatedNodeID">关联节点ID</param>
        /// <param name="srcRelateCfgGroup">关联配置组</param>
        public RuleModelBase(string srcRuleModelID, string srcRelatedNodeID, string srcRelateCfgGroup)
        {
            this.ruleModelID = srcRuleModelID;
            this.relatedNodeID = srcRelatedNodeID;
            this.relateCfgGroup = srcRelateCfgGroup;
        }

        /// <summary>
        /// 获取或设置规则模型ID
        /// </summary>
        [DataMember]
        public string RuleModelID
        {
            get { return this.ruleModelID; }
            set { this.ruleModelID = value; }
        }

        /// <summary>
        /// 获取或设置关联节点ID
        /// </summary>
        [DataMember]
        public string RelatedNodeID
        {
            get { return this.relatedNodeID; }
            set { this.relatedNodeID = value; }
        }

        /// <summary>
        /// 获取或设置关联配置组
        /// </summary>
        [DataMember]
        public string RelateCfgGroup
        {
            get { return this.relateCfgGroup; }
            set { this.relateCfgGroup = value; }
        }

        /// <summary>
        /// 返回对象副本实例
        /// </summary>
        /// <returns>克隆得到的新实例</returns>
        public virtual object Clone()
        {
            // The base version returns a bare object with none of these fields. Each derived type
            // here overrides it to return a copy of itself, and callers cast that result.
            return new object();
        }
    }
}
