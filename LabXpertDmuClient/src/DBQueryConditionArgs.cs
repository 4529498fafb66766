using System;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 查询改变传递的事件参数
    /// </summary>
    public class DBQueryConditionArgs : EventArgs
    {
        /// <summary>
        /// 记录查询条件
        /// </summary>
        public DBQueryCondition DBQueryCondition { get; set; }
    }
}
