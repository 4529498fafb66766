/*
 * Describes one button of a selection control as an immutable bundle of caption, tooltip text, an
 * optional image and a callback that receives the CollectionSelectionControl it acts on. Both
 * constructors reject a null text, tip or callback, so those three properties are never null
 * afterwards, while Image stays null unless the four-argument constructor is given one. A separate
 * static class caches four move-direction images from the project resources for use as button
 * pictures.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 选择器的内容单元
    /// </summary>
    public class CollectionSelectionControlButtonItem
    {
        private string text = string.Empty;
        private string tip = string.Empty;
        /// <summary>
        /// Stays null when the three-argument constructor is used, so readers of Image must allow
        /// for a button without a picture.
        /// </summary>
        private Image image = null;

        /// <summary>
        /// Only stored here; this class never invokes it, so callers read it through Action and
        /// pass in the control the button belongs to.
        /// </summary>
        private Action<CollectionSelectionControl> action;

        /// <summary>
        /// 创建选择器的内容单元实例的构造函数
        /// </summary>
        /// <param name="srcText">汉字按钮的名称</param>
        /// <param name="srcTip">ToolTip的文本</param>
        /// <param name="srcAction">实际需要执行的动作类型</param>
        public CollectionSelectionControlButtonItem(string srcText, string srcTip, Action<CollectionSelectionControl> srcAction)
        {
            // Empty strings pass these checks; only null is refused.
            if (srcText == null)
            {
                throw new ArgumentNullException("srcText");
            }

            if (srcTip == null)
            {
                throw new ArgumentNullException("srcTip");
            }

            if (srcAction == null)
            {
                throw new ArgumentNullException("srcAction");
            }

            this.text = srcText;
            this.tip = srcTip;
            this.action = srcAction;
        }

        /// <summary>
        /// 创建选择器的内容单元实例的构造函数
        /// </summary>
        /// <param name="srcText">汉字按钮的名称</param>
        /// <param name="srcTip">ToolTip的文本</param>
        /// <param name="image">图片</param>
        /// <param name="srcAction">实际需要执行的动作类型</param>
        public CollectionSelectionControlButtonItem(string srcText, string srcTip, Image image, Action<CollectionSelectionControl> srcAction)
        {
            if (srcText == null)
            {
                throw new ArgumentNullException("srcText");
            }

            if (srcTip == null)
            {
                throw new ArgumentNullException("srcTip");
            }

            if (srcAction == null)
            {
                throw new ArgumentNullException("srcAction");
            }

            this.text = srcText;
            this.tip = srcTip;
            // Unlike the other arguments, image is not checked, so null is accepted and the item
            // then behaves like one built by the three-argument constructor.
            this.image = image;
            this.action = srcAction;
        }

        /// <summary>
        /// 按钮的名称
        /// </summary>
        public string Text
        {
            get { return text; }
        }

        /// <summary>
        /// 汉字按钮的ToolTip的名称
        /// </summary>
        public string Tip
        {
            get { return tip; }
        }

        /// <summary>
        /// 按钮的图片
        /// </summary>
        public Image Image
        {
            get { return image; }
        }

        /// <summary>
        /// 实际需要执行的动作类型
        /// </summary>
        public Action<CollectionSelectionControl> Action
        {
            get { return this.action; }
        }

        /// <summary>
        /// 方便调试时，获取常用的状态信息
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The image is left out of the text, and the action shows only as its delegate type
            // name.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "CollectionSelectionControlButtonItem(text={0}, tip={1}, action={2})",
                text, tip, action);
        }
    }

    public static class CollectionSelectionControlImage
    {
        /// <summary>
        /// Each field reads its resource once, when the class is first used, so every caller shares
        /// the same Image object; the fields are public and writable, so reassigning one changes it
        /// for all later readers.
        /// </summary>
        public static Image MoveTopImg = LabXpertDmuClient.Properties.Resources.Move_Top;
        public static Image MoveUpImg = LabXpertDmuClient.Properties.Resources.Move_Up;
        public static Image MoveDownImg = LabXpertDmuClient.Properties.Resources.Move_Down;
        public static Image MoveBottomImg = LabXpertDmuClient.Properties.Resources.Move_Bottom;
    }
}
