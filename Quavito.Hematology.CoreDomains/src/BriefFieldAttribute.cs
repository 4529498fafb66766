/*
 * Marks fields with a BriefFieldGroup fixed at construction, plus a parameter name, an alert and
 * protocol versions that are set as named attribute arguments. Only Group is read-only.
 */
using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    // 分组绑定字段，可支持协议，可支持参数名，可支持警报
    [AttributeUsage(AttributeTargets.Field)]
    internal class BriefFieldAttribute : Attribute
    {
        private BriefFieldGroup group;
        private string[] protocolVersions;
        private string paramName = string.Empty;
        /// <summary>
        /// The cast of -1 is the sentinel for "tied to no alert"; ToObjectAnalyzerResult tests
        /// alert lookups against the same value.
        /// </summary>
        private AbnormalAlert alert = (AbnormalAlert)(-1);

        /// <summary>
        /// This constructor is internal, so the attribute can only be built inside this assembly,
        /// and the group is its only positional argument.
        /// </summary>
        internal BriefFieldAttribute(BriefFieldGroup srcGroup)
        {
            this.group = srcGroup;
        }

        public BriefFieldGroup Group
        {
            get { return this.group; }
        }

        // 参数：如果是一般的一对一字段，则默认即为参数名
        // 参数格式化（Clinical.BasicImp.FormatParamValue）在外部进行，因此参数组分两种：所有已知参数合成一个分组，每一个已知参数都是一个分组
        // 参数没有Result和OrgResult的第二份数据，而所使用的OrgResult是在Param类构造函数中设置了的
        // 使用的参数标志位默认为QuavitoIndicator::N
        public string ParamName
        {
            get { return this.paramName; }
            set { this.paramName = value; }
        }

        // 警报：本属性只包含字段和警报的关联，非全警报标志位
        public AbnormalAlert Alert
        {
            get { return this.alert; }
            set { this.alert = value; }
        }

        // 协议：默认此字段对所有协议都支持，否则只在设定支持的协议中设置，字符串为版本
        public string[] ProtocolVersions
        {
            get { return this.protocolVersions; }
            set { this.protocolVersions = value; }
        }
    }
}
