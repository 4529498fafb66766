using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 复合输入控件
    /// </summary>
    public interface IComplexInputControl
    {
        /// <summary>
        /// 获取控件自身
        /// </summary>
        Control Self
        {
            // Self exposes the underlying Control, so a composite can be placed, shown or focused
            // without casting from this interface.
            get;
        }

        /// <summary>
        /// 获取或设置是否只读
        /// </summary>
        bool IsReadOnly
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置标题文本
        /// </summary>
        string CaptionText
        {
            get;
            set;
        }

        /// <summary>
        /// 清空输入内容
        /// </summary>
        void Clear();
    }
}
