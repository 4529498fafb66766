using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 用于构建具有超链接风格的标签，在其中通常包含Web页的链接
    /// </summary>
    public class MRLinkLabel : LinkLabel
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MRLinkLabel()
            : base()
        {
        }
    }
}
