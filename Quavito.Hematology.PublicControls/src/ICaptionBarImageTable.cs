using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// CaptionBar的图片资源
    /// </summary>
    public interface ICaptionBarImageTable
    {
        /// <summary>
        /// 背景
        /// </summary>
        Image BackGround
        {
            get;
        }

        /// <summary>
        /// Logo
        /// </summary>
        Image Logo
        {
            get;
        }

        /// <summary>
        /// 浮动按钮左边部分
        /// </summary>
        Image FloatLeft
        {
            // Float and Selected each split one button into left, middle and right pieces, so the
            // three images of a set belong together.
            get;
        }

        /// <summary>
        /// 浮动按钮中间部分
        /// </summary>
        Image FloatMiddle
        {
            get;
        }

        /// <summary>
        /// 浮动按钮右边部分
        /// </summary>
        Image FloatRight
        {
            get;
        }

        /// <summary>
        /// 选中按钮左边部分
        /// </summary>
        Image SelectedLeft
        {
            get;
        }

        /// <summary>
        /// 选中按钮中间部分
        /// </summary>
        Image SelectedMiddle
        {
            get;
        }

        /// <summary>
        /// 选中按钮右边部分
        /// </summary>
        Image SelectedRight
        {
            get;
        }
    }
}
