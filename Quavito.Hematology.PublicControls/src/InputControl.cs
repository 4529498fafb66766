using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 输入控件的类型
    /// </summary>
    public enum InputControl
    {
        /// <summary>
        /// 不做限制
        /// </summary>
        None,

        /// <summary>
        /// 只能输入数字
        /// </summary>
        DigitalOnly,

        /// <summary>
        /// 只能输入acsii字符
        /// </summary>
        AcsiiOnly,

        /// <summary>
        /// 只能输入文件名acsii字符
        /// </summary>
        FileNameAcsiiOnly,

        /// <summary>
        /// 只能输入文件名char
        /// </summary>
        FileNameCharOnly,

        /// <summary>
        /// 不输入限制的数字
        /// </summary>
        NotRangeLimitDigitalOnly,

        /// <summary>
        /// 只能输入数字和大小写字母
        /// </summary>
        DigitAlphaOnly,

        /// <summary>
        /// 只能输入数字、大小写字母和类似cal_lot这样的下划线（相邻下划线视为一个）
        /// </summary>
        DigitAlphaDashOnly,

        /// <summary>
        /// 包含"
        /// </summary>
        SpecificChar
    }
}
