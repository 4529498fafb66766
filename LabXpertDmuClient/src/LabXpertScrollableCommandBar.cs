/*
 * Extends the MRCommandBar factory and painting for LabXpert bars. It creates CommandMenuItem
 * scroll buttons and forwards border and corner settings to a LabXpertMenuBarPainter. It rebuilds
 * the clip region whenever the size, corner style or radius changes, and draws border lines after
 * base painting. Two methods load either the light or the dark arrow images, from bitmaps read
 * once into static fields, into the backward and forward scrollers. LabXpertScrollableMenuBar
 * changes only which item type is created: LabXpertCommandBarItem requires a CommandMenuItem
 * control, and LabXpertMenuBarItem requires a LabXpertMenuItem.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using System.Drawing;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 提供带有向上和向下滚动按钮的命令栏的控件。
    /// </summary>
    public class LabXpertScrollableCommandBar : MRCommandBar
    {
        #region Scroller image
        /// <summary>
        /// Read from the resources once when the type is first used and shared by every bar
        /// instance.
        /// </summary>
        private static Bitmap ArrowUp_normal = Properties.Resources.ArrowUp_normal;
        private static Bitmap ArrowUp_float = Properties.Resources.ArrowUp_float;
        private static Bitmap ArrowUp_focus = Properties.Resources.ArrowUp_focus;
        private static Bitmap ArrowUp_press = Properties.Resources.ArrowUp_press;
        private static Bitmap ArrowUp_invalid = Properties.Resources.ArrowUp_invalid;

        private static Bitmap ArrowDown_normal = Properties.Resources.ArrowDown_normal;
        private static Bitmap ArrowDown_float = Properties.Resources.ArrowDown_float;
        private static Bitmap ArrowDown_focus = Properties.Resources.ArrowDown_focus;
        private static Bitmap ArrowDown_press = Properties.Resources.ArrowDown_press;
        private static Bitmap ArrowDown_invalid = Properties.Resources.ArrowDown_invalid;

        private static Bitmap Up_available = Properties.Resources.up_available;
        private static Bitmap Up_float = Properties.Resources.up_float;
        private static Bitmap Up_focus = Properties.Resources.up_focus;
        private static Bitmap Up_press = Properties.Resources.up_fress;
        private static Bitmap Up_invalid = Properties.Resources.up_invalid_;

        private static Bitmap Down_available = Properties.Resources.down_available;
        private static Bitmap Down_float = Properties.Resources.down_float;
        private static Bitmap Down_focus = Properties.Resources.down_focus;
        private static Bitmap Down_press = Properties.Resources.down_fress;
        private static Bitmap Down_invalid = Properties.Resources.down_invalid;
        #endregion

        #region Painter and properties
        /// <summary>
        /// Holds all border and corner state; the three properties below only forward to it and
        /// trigger the matching refresh.
        /// </summary>
        private LabXpertMenuBarPainter menubarPainter = new LabXpertMenuBarPainter();

        /// <summary>
        /// 构造函数
        /// </summary>
        public LabXpertScrollableCommandBar()
            : base()
        {
            // Double buffering stops the border lines drawn after base painting from flickering;
            // the back color is a dark gray.
            this.DoubleBuffered = true;
            this.BackColor = Color.FromArgb(45, 45, 45);
        }

        /// <summary>
        /// 菜单栏的外形。
        /// </summary>
        public LabXpertMenuBarPainter.LineStyle BorderLineStyle
        {
            get
            {
                return menubarPainter.BorderLineStyle;
            }
            set
            {
                if (value != menubarPainter.BorderLineStyle)
                {
                    menubarPainter.BorderLineStyle = value;
                    // Only a change of style invalidates, and the repaint runs OnPaint, which
                    // redraws the lines.
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 指示该命令栏是否有圆角背景。
        /// </summary>
        public Corners RoundStyle
        {
            get { return menubarPainter.RoundStyle; }
            set
            {
                if (value != menubarPainter.RoundStyle)
                {
                    menubarPainter.RoundStyle = value;
                    // The region is built from the corner style, so it is rebuilt at once rather
                    // than waiting for a resize.
                    UpdateRound();
                }
            }
        }

        /// <summary>
        /// 圆角背景的圆角直径。
        /// </summary>
        public int Radius
        {
            get { return menubarPainter.Radius; }
            set
            {
                if (value != menubarPainter.Radius)
                {
                    menubarPainter.Radius = value;
                    // A new radius changes the rounded path, so the region is rebuilt here as
                    // well.
                    UpdateRound();
                }
            }
        }
        #endregion

        /// <summary>
        /// 初始化滚动按钮为默认浅色主题图像。
        /// </summary>
        public void InitializeScrollerControlsDefault()
        {
            // Both scrollers are CommandMenuItem because CreateScroller creates only that type;
            // backward gets the up images and forward the down images.
            CommandMenuItem backward = GetBackwardScroller<CommandMenuItem>();
            CommandMenuItem forward = GetForwardScroller<CommandMenuItem>();

            backward.AvaiableImg = Up_available;
            backward.FloatImg = Up_float;
            backward.FocusImg = Up_focus;
            backward.PressImg = Up_press;
            backward.InvalidImg = Up_invalid;

            forward.AvaiableImg = Down_available;
            forward.FloatImg = Down_float;
            forward.FocusImg = Down_focus;
            forward.PressImg = Down_press;
            forward.InvalidImg = Down_invalid;
        }

        /// <summary>
        /// 初始化滚动按钮为深色调的图片。
        /// </summary>
        public void InitializeScrollerContrlsDeepColor()
        {
            CommandMenuItem backward = GetBackwardScroller<CommandMenuItem>();
            CommandMenuItem forward = GetForwardScroller<CommandMenuItem>();

            // Same slots as the light set, filled with the dark arrow images instead.
            backward.AvaiableImg = ArrowUp_normal;
            backward.FloatImg = ArrowUp_float;
            backward.FocusImg = ArrowUp_focus;
            backward.PressImg = ArrowUp_press;
            backward.InvalidImg = ArrowUp_invalid;

            forward.AvaiableImg = ArrowDown_normal;
            forward.FloatImg = ArrowDown_float;
            forward.FocusImg = ArrowDown_focus;
            forward.PressImg = ArrowDown_press;
            forward.InvalidImg = ArrowDown_invalid;
        }

        /// <summary>
        /// 创建标准命令栏滚动按钮。
        /// </summary>
        /// <param name="type">指定要创建的滚动按钮类型。</param>
        /// <returns>按钮实例。</returns>
        protected override Control CreateScroller(MRCommandBarScrollerControlType type)
        {
            // The scroller type is ignored: both buttons are the same control, and only the images
            // assigned later tell them apart.
            return new CommandMenuItem();
        }

        /// <summary>
        /// 创建标准的命令栏菜单项。
        /// </summary>
        /// <returns></returns>
        protected override MRCommandBarItem CreateCommandBarItem()
        {
            return new LabXpertCommandBarItem();
        }

        /// <summary>
        /// 根据控件创建命令栏菜单项。
        /// </summary>
        /// <param name="control">作为命令栏菜单项的控件。</param>
        /// <returns></returns>
        protected override MRCommandBarItem CreateCommandBarItem(Control control)
        {
            // A null control is rejected here; a control that isn't a CommandMenuItem is then
            // rejected by LabXpertCommandBarItem's constructor.
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            return new LabXpertCommandBarItem(control);
        }

        #region Updating
        /// <summary>
        /// 当大小被改变时，更新背景。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The rounded region depends on width and height, so it is rebuilt after the base has
            // handled the new size.
            UpdateRound();
        }
        #endregion

        #region Painting
        /// <summary>
        /// 绘制菜单栏的样式。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Runs after base painting so the border lines end up on top of the bar's content.
            this.menubarPainter.Paint(this, e.Graphics);
        }

        private void UpdateRound()
        {
            // After disposal the region is left untouched.
            if (!IsDisposed)
            {
                this.menubarPainter.UpdateRound(this);
            }
        }
        #endregion
    }

    /// <summary>
    /// 可以滚动的快速查看条。
    /// </summary>
    /// <see cref="MRCommandBar"/>
    /// <seealso cref="MRCommandBarItem"/>
    public class LabXpertScrollableMenuBar : LabXpertScrollableCommandBar
    {
        /// <summary>
        /// 创建标准的命令栏菜单项。
        /// </summary>
        /// <returns></returns>
        protected override MRCommandBarItem CreateCommandBarItem()
        {
            // Replaces the command bar's item factory so this bar hosts LabXpertMenuBarItem
            // entries instead.
            return new LabXpertMenuBarItem();
        }

        /// <summary>
        /// 根据控件创建命令栏菜单项。
        /// </summary>
        /// <param name="control">作为命令栏菜单项的控件。</param>
        /// <returns></returns>
        protected override MRCommandBarItem CreateCommandBarItem(Control control)
        {
            // No null check here; any control that reaches LabXpertMenuBarItem's type check and
            // isn't a LabXpertMenuItem is rejected there.
            return new LabXpertMenuBarItem(control);
        }

        /// <summary>
        /// 返回描述该菜单栏的字符串。
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Includes the control's Name so bars can be told apart in logs and the debugger.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "LabXpertScrollableMenuBar(Name={0})", this.Name);
        }
    }

    /// <summary>
    /// 命令栏的菜单项。
    /// </summary>
    public class LabXpertCommandBarItem : MRCommandBarItem
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public LabXpertCommandBarItem() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcControl">命令栏菜单的控件</param>
        public LabXpertCommandBarItem(Control srcControl)
            : base(srcControl)
        {
            // The check runs after the base constructor has already taken the control; a wrong
            // type throws ArgumentException.
            if (!(srcControl is CommandMenuItem))
            {
                throw new ArgumentException("Must transfer CommandMenuItem");
            }
        }

        /// <summary>
        /// 命令栏菜单创建控件
        /// </summary>
        /// <returns></returns>
        protected override Control CreateCommandControl()
        {
            // Items created without a source control get a new CommandMenuItem.
            return new CommandMenuItem();
        }
    }

    /// <summary>
    /// 快速查看条的一个菜单项。
    /// </summary>
    public class LabXpertMenuBarItem : MRCommandBarItem
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public LabXpertMenuBarItem()
            : base()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcControl"></param>
        public LabXpertMenuBarItem(Control srcControl)
            : base(srcControl)
        {
            // Same rule as LabXpertCommandBarItem, but the control must be a LabXpertMenuItem.
            if (!(srcControl is LabXpertMenuItem))
            {
                throw new ArgumentException("Must be LabXpertMenuItem");
            }
        }

        /// <summary>
        /// 命令栏菜单创建后的LabXpertMenuItem控件
        /// </summary>
        /// <returns></returns>
        protected override Control CreateCommandControl()
        {
            // The default control for menu bar items, matching the type the constructor requires.
            return new LabXpertMenuItem();
        }
    }
}
