/*
 * A clickable menu entry that draws its own state colors and can split its face into a main area
 * and a small drop-down assist area. Mouse handlers record press and hover separately for each
 * area, using AssistRect to tell them apart, and then call RefreshBackGround. RefreshBackGround
 * picks the main area's background image and BackColor from those flags plus Focused and Enabled.
 * Painting adds a focus border, the assist area's arrow and fill, and an optional notice badge.
 * OnClick uses the same AssistRect to raise ItemClicked as either a default or an extend click.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LabXpertDmuClient.Properties;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    public class CommandMenuItem : MenuItemBase
    {
        /// <summary>
        /// Selects the checked or unchecked fore color. In the idle enabled state it also swaps
        /// CheckedBackColor in for the plain available color.
        /// </summary>
        private bool ischecked;
        /// <summary>
        /// When true, OnPaint draws the notice image over the normal content.
        /// </summary>
        private bool hasNotice;

        #region 事件
        /// <summary>
        /// 辅助区域是否下拉
        /// </summary>
        private bool isShowAssitStripDropDown;
        /// <summary>
        /// Press and hover flags for the main area. MouseOn and Press return these, so the state
        /// logic sees only the main area. A mouse-down sets exactly one of mainPress and
        /// assistRegionPress, and a move inside the control sets exactly one of the two hover
        /// flags.
        /// </summary>
        private bool mainPress;
        private bool mainMouseOn;
        /// <summary>
        /// Press and hover flags for the drop-down area; DrawAssistCtrl reads them to decide how
        /// the arrow area is filled.
        /// </summary>
        private bool assistRegionPress;
        private bool assistRegionMouseOn;

        /// <summary>
        /// 自定义单击事件
        /// </summary>
        public event EventHandler<ItemClickEventArgs> ItemClicked;
        #endregion
        #region 颜色
        //边框颜色
        private System.Drawing.Color focusBorderColor = Color.FromArgb(0, 206, 0);

        //背景颜色
        private System.Drawing.Color avaiableBackColor = Color.FromArgb(57, 94, 133);
        /// <summary>
        /// Per-state background colors. RefreshBackGround copies one into BackColor for the main
        /// area, and DrawAssistCtrl uses the same fields to fill the assist area.
        /// </summary>
        private System.Drawing.Color floatBackColor = Color.FromArgb(70, 116, 166);
        private System.Drawing.Color focusBackColor = Color.FromArgb(56, 134, 110);
        private System.Drawing.Color pressBackColor = Color.FromArgb(36, 60, 88);
        private System.Drawing.Color invalidBackColor = Color.FromArgb(57, 94, 133);
        private System.Drawing.Color checkedBackColor = Color.FromArgb(57, 94, 133);

        // 文本前景色
        private Color checkedForeColor = Color.White;
        private Color uncheckedForeColor = Color.White;
        #endregion
        #region 图像

        /// <summary>
        /// Static, so these images are loaded from resources once and shared by every instance.
        /// </summary>
        private static Image assitStripDropDownImage = Resources.down_available;
        private static Image imgNotice = Resources.NewTip;

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>  
        public CommandMenuItem()
        {
            // Applies the unchecked fore color and the initial background before any mouse or
            // focus event has run.
            this.UpdateColor();
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool Checked
        {
            get { return this.ischecked; }
            set
            {
                // There is no equality check, so every assignment reapplies colors and repaints,
                // even when the value is unchanged.
                this.ischecked = value;
                this.UpdateColor();
                this.Invalidate();
            }
        }

        public System.Drawing.Color CheckedBackColor
        {
            get { return checkedBackColor; }
            set
            {
                // Goes through UpdateColor so BackColor is recomputed at once rather than on the
                // next state change.
                if (value != this.checkedBackColor)
                {
                    this.checkedBackColor = value;
                    this.UpdateColor();
                }
            }
        }

        public Color CheckedForeColor
        {
            get { return this.checkedForeColor; }
            set
            {
                if (value != this.CheckedForeColor)
                {
                    this.checkedForeColor = value;
                    this.UpdateColor();
                }
            }
        }

        public Color UnCheckedForeColor
        {
            get { return this.uncheckedForeColor; }
            set
            {
                if (value != this.uncheckedForeColor)
                {
                    this.uncheckedForeColor = value;
                    this.UpdateColor();
                }
            }
        }

        /// <summary>
        /// Overridden so the state checks see only the main area: hovering the assist area leaves
        /// MouseOn false.
        /// </summary>
        protected override bool MouseOn
        {
            get
            {
                return this.mainMouseOn;
            }
        }
        protected override bool Press
        {
            get
            {
                return this.mainPress;
            }
        }
        #region 颜色
        protected Color FocusBorderColor
        {
            get { return focusBorderColor; }
            set
            {
                // Only repaints, because OnPaintBackground draws the border straight from this
                // field.
                if (value != this.focusBorderColor)
                {
                    this.focusBorderColor = value;
                    this.Invalidate();
                }
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.ToolboxItem(false)]
        public Color AvaiableBackColor
        {
            get { return avaiableBackColor; }
            set
            {
                // The plain state colors only trigger a repaint. The assist area, painted from the
                // fields, shows the new color at once. The control's BackColor keeps its old value
                // until the next RefreshBackGround call.
                if (value != this.avaiableBackColor)
                {
                    this.avaiableBackColor = value;
                    this.Invalidate();
                }
            }
        }

        [System.ComponentModel.ToolboxItem(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public Color FloatBackColor
        {
            get { return floatBackColor; }
            set
            {
                if (value != this.floatBackColor)
                {
                    this.floatBackColor = value;
                    this.Invalidate();
                }
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.ToolboxItem(false)]
        public Color FocusBackColor
        {
            get { return focusBackColor; }
            set
            {
                if (value != this.focusBackColor)
                {
                    this.focusBackColor = value;
                    this.Invalidate();
                }
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.ToolboxItem(false)]
        public Color PressBackColor
        {
            get { return pressBackColor; }
            set
            {
                if (value != this.pressBackColor)
                {
                    this.pressBackColor = value;
                    this.Invalidate();
                }
            }
        }

        [System.ComponentModel.ToolboxItem(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public Color InvalidBackColor
        {
            get { return invalidBackColor; }
            set
            {
                if (value != this.invalidBackColor)
                {
                    this.invalidBackColor = value;
                    this.Invalidate();
                }
            }
        }
        #endregion
        [System.ComponentModel.DefaultValue(false)]
        public bool HasNotice
        {
            get { return hasNotice; }
            set
            {
                if (value != hasNotice)
                {
                    hasNotice = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        ///  辅助区域是否下拉
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool IsShowAssitStripDropDown
        {
            get { return this.isShowAssitStripDropDown; }
            set
            {
                // Turning the drop-down on makes AssistRect non-empty. That changes mouse hit
                // tests and makes OnPaintBackground draw the arrow.
                this.isShowAssitStripDropDown = value;
                this.RefreshBackGround();
            }
        }

        /// <summary>
        /// 辅助区域矩形
        /// </summary>
        protected System.Drawing.Rectangle AssistRect
        {
            get
            {
                // A 24x24 square at y 10, starting 16 px right of the horizontal center; for a 100
                // px wide item that is (66, 10, 24, 24).
                if (this.IsShowAssitStripDropDown)
                {
                    return new Rectangle(this.Width / 2 + 16, 10, 24, 24);
                }

                // An empty Rectangle contains no point, so with the drop-down off every press,
                // hover and click counts as the main area.
                return new Rectangle(0, 0, 0, 0);
            }
        }

        #region 重写
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Calls UIHelper.GetCommandImage again with the control at its new size.
            this.RefreshBackGround();
        }
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
            using (Pen pen = new Pen(this.focusBorderColor, 2))
            {
                // The border shows only in the focused idle state, with no main press and no main
                // hover. Width - 1 and Height - 1 place the right and bottom edges on the last
                // pixel column and row.
                if (this.Focused && !this.Press && !this.MouseOn)
                {
                    pevent.Graphics.DrawRectangle(pen, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
                }
            }
            // The assist area is drawn during background painting, so the label's own text and
            // image paint over it afterwards.
            if (this.isShowAssitStripDropDown)
            {
                this.DrawAssistCtrl(pevent);
            }
        }

        protected override void RefreshBackGround()
        {
            // Uses the base state table, but on main-area flags and setting both BackgroundImage
            // and BackColor. Hover without press, or a focused press with the pointer moved away,
            // counts as float; focused and idle is focus; press with hover is press. Everything
            // else is available, where Checked swaps in CheckedBackColor. Disabled always uses the
            // invalid image and color.
            if (this.Enabled)
            {
                // 浮动状态
                if ((!this.Focused && !this.Press && this.MouseOn)
                   || (this.Focused && !this.Press && this.MouseOn)
                   || (this.Focused && this.Press && !this.MouseOn))
                {
                    this.BackgroundImage = UIHelper.GetCommandImage(this, this.FloatImg);
                    this.BackColor = this.floatBackColor;
                }
                else if (this.Focused && !this.Press && !this.MouseOn)
                {
                    this.BackgroundImage = UIHelper.GetCommandImage(this, this.FocusImg);
                    this.BackColor = this.focusBackColor;
                }
                // 按下状态
                else if (this.Press && this.MouseOn)
                {
                    this.BackgroundImage = UIHelper.GetCommandImage(this, this.PressImg);
                    this.BackColor = this.pressBackColor;
                }
                // 可用状态
                else
                {
                    this.BackgroundImage = UIHelper.GetCommandImage(this, this.AvaiableImg);
                    this.BackColor = this.ischecked ? this.CheckedBackColor : this.avaiableBackColor;
                }
            }
            else
            {
                this.BackgroundImage = UIHelper.GetCommandImage(this, this.InvalidImg);
                this.BackColor = invalidBackColor;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (hasNotice)
            {
                // The badge sits one image width right of center and one image height down; a 120
                // px wide item with a 16x16 image puts it at (76, 16, 16, 16).
                RectangleF noticeImgRect = new RectangleF(this.Width / 2 + imgNotice.Width, imgNotice.Height, imgNotice.Width, imgNotice.Height);
                e.Graphics.DrawImage(imgNotice, noticeImgRect);
            }


        }

        #endregion
        #region 私有方法
        private void DrawAssistRegionCtrl(PaintEventArgs e, bool isRightRegionState, Color targetBackgroundColor)
        {
            // Builds a path with 3 px rounded east corners. isRightRegionState only decides
            // whether the path is filled; the arrow image is drawn centered in AssistRect in every
            // case.
            using (GraphicsPath path = DrawHelper.RoundRectangle(this.AssistRect, 3, Corners.East))
            {
                if (isRightRegionState)
                {
                    // The container confines the high-quality smoothing settings to this fill.
                    // EndContainer restores the Graphics state, so later painting is unaffected.
                    GraphicsContainer state = e.Graphics.BeginContainer();
                    e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                    e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
                    using (SolidBrush brush = new SolidBrush(targetBackgroundColor))
                    {
                        e.Graphics.FillPath(brush, path);
                    }
                    e.Graphics.EndContainer(state);
                }
                DrawHelper.DrawImage(e.Graphics, assitStripDropDownImage, this.AssistRect, ContentAlignment.MiddleCenter);
            }
        }

        /// <summary>
        /// 绘制辅助区域
        /// </summary>
        /// <param name="e"></param>
        private void DrawAssistCtrl(PaintEventArgs e)
        {
            // Mirrors RefreshBackGround's state table with the assist-area flags. Hover fills with
            // the float color, and a press with the pointer still over the area fills with the
            // press color. The remaining cases draw only the arrow.
            if (this.Enabled)
            {
                // 浮动状态
                if ((!this.Focused && !this.assistRegionPress && this.assistRegionMouseOn)
                   || (this.Focused && !this.assistRegionPress && this.assistRegionMouseOn)
                   || (this.Focused && this.assistRegionPress && !this.assistRegionMouseOn))
                {
                    // In the third condition the pointer is off the area, so assistRegionMouseOn
                    // is false and no fill is drawn.
                    DrawAssistRegionCtrl(e, this.assistRegionMouseOn, this.floatBackColor);
                }
                // 面板状态
                else if (this.Focused && !this.assistRegionPress && !this.assistRegionMouseOn)
                {
                    // Focused is true in this branch, so the fill flag is false and only the arrow
                    // is drawn.
                    DrawAssistRegionCtrl(e, !this.Focused, this.focusBackColor);
                }
                // 按下状态
                else if (this.assistRegionPress && this.assistRegionMouseOn)
                {
                    DrawAssistRegionCtrl(e, this.assistRegionPress, this.pressBackColor);
                }
                // 可用状态
                else
                {
                    DrawAssistRegionCtrl(e, false, this.avaiableBackColor);
                }
            }
            else
            {
                DrawAssistRegionCtrl(e, false, this.invalidBackColor);
            }
        }

        /// <summary>
        /// 更新颜色
        /// </summary>
        private void UpdateColor()
        {
            // Sets ForeColor from the checked state, then refreshes so BackColor also follows
            // Checked. The constructor and the Checked and color setters rely on this pairing.
            this.ForeColor = this.ischecked ? this.checkedForeColor : this.uncheckedForeColor;
            this.RefreshBackGround();
        }

        #endregion
        #region 重写

        protected override void OnMouseLeave(EventArgs e)
        {
            // Clears both hover flags before the base handler, which clears its own flag and
            // refreshes a second time.
            this.mainMouseOn = false;
            this.assistRegionMouseOn = false;
            this.RefreshBackGround();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Marks exactly one area as pressed, chosen by whether the press lands in AssistRect.
            // With the drop-down off AssistRect is empty, so the main area always wins.
            this.assistRegionPress = this.AssistRect.Contains(e.Location);
            this.mainPress = !this.assistRegionPress;
            this.RefreshBackGround();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing clears both press flags wherever the pointer is.
            this.mainPress = false;
            this.assistRegionPress = false;
            this.RefreshBackGround();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// 单击事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // Runs first so ordinary Click handlers fire even when ItemClicked has no subscribers.
            base.OnClick(e);
            if (null == ItemClicked)
            {
                return;
            }
            // 辅助区域没有下拉时，认为所有区域都是默认点击区域
            if (!this.isShowAssitStripDropDown)
            {
                ItemClicked(this, new ItemClickEventArgs(ItemClickType.DefaultClick));
                return;
            }
            // 辅助区域下拉时，认为辅助区域是扩展区域
            else
            {
                // A click raised without MouseEventArgs has no position to test, so it is reported
                // as a default click.
                System.Windows.Forms.MouseEventArgs ex = e as System.Windows.Forms.MouseEventArgs;
                if (null == ex)
                {
                    ItemClicked(this, new ItemClickEventArgs(ItemClickType.DefaultClick));
                    return;
                }
                else
                {
                    // Clicks inside AssistRect report ExtendClick; anywhere else on the item
                    // reports DefaultClick.
                    ItemClicked(this, AssistRect.Contains(ex.Location) ? new ItemClickEventArgs(ItemClickType.ExtendClick) : new ItemClickEventArgs(ItemClickType.DefaultClick));
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (null != e)
            {
                // Inside the client area the two hover flags are set as a complementary pair from
                // AssistRect. The background is refreshed only when either flag changes, not on
                // every move.
                if (this.ClientRectangle.Contains(e.Location))
                {
                    var wasAssistRegionMouseOn = this.assistRegionMouseOn;
                    var wasMainMouseOn = this.mainMouseOn;
                    this.assistRegionMouseOn = this.AssistRect.Contains(e.Location);
                    this.mainMouseOn = !this.assistRegionMouseOn;
                    if ((wasAssistRegionMouseOn != this.assistRegionMouseOn) || (wasMainMouseOn != this.mainMouseOn))
                    {
                        this.RefreshBackGround();
                    }
                }
                else
                {
                    // Moves outside the client area can still arrive while the mouse is captured
                    // after a press. In that case the flags are cleared only if the main area was
                    // marked as hovered.
                    if (this.mainMouseOn)
                    {
                        this.mainMouseOn = false;
                        this.assistRegionMouseOn = false;
                        this.RefreshBackGround();
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Event data for ItemClicked, telling whether the click hit the main area (DefaultClick) or
    /// the drop-down area (ExtendClick).
    /// </summary>
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickType ClickType { get; set; }
        public ItemClickEventArgs(ItemClickType clickType)
        {
            this.ClickType = clickType;
        }
    }
}
