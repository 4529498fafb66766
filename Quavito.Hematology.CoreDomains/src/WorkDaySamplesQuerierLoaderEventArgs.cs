using System;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 工作日样本详情遍历加载器部分事件事件数据类型. 特别声明, 部分属性可能为空
    /// 或默认值, 具体情况具体属性需要开发人员特别注意.
    /// </summary>
    public class WorkDaySamplesQuerierLoaderEventArgs : EventArgs
    {
        /// <summary>
        /// Left unset, this holds the enum's zero value.
        /// </summary>
        public WorkDaySamplesQuerierLoaderEventType Type { get; set; }
    }
}
