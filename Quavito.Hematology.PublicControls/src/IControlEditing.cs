using System;
using System.ComponentModel;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 控件内容可编辑状态
    /// </summary>
    internal interface IControlEditing
    {
        /// <summary>
        /// 当控件编辑时
        /// </summary>
        event EventHandler<CancelEventArgs> ControlContentEditing;
    }
}
