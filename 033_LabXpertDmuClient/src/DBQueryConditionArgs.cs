using System;
using Quavito.Hematology.LabXpertServices;

namespace LabXpertDmuClient
{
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
