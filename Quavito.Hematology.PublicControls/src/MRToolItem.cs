/*
 * Windowless tool-bar item: a Component that keeps its own bounds inside a parent control, draws
 * itself when OnPaint is called with the parent's paint data, and raises click, hover, enabled,
 * checked and text events. Its internal Hovering, MouseDown and OnMouseClick members let the
 * hosting control feed in mouse state. Changing Image, Text, Enabled or Checked invalidates only
 * the item's area of the parent. Setting Parent subscribes to the parent's ClientSizeChanged, so
 * the item can shift by Anchor when the parent resizes; Dispose unsubscribes and releases the
 * tooltip.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    [ToolboxItem(false)]
    [Designer(typeof(ComponentDesigner))]
    [DesignTimeVisible(false)]
    public class MRToolItem : Component
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MRToolItem() : base()
        {
        }

        /// <summary>
        /// Only this constructor creates the tooltip. An item built with the parameterless one
        /// never shows or hides a tip, and it has no parent until Parent is set.
        /// </summary>
        public MRToolItem(Control parentControl) : this()
        {
            this.Parent = parentControl;
            this.toolTip = new ToolTip();
            // ShowAlways lets the tip appear even when the owning form is not active.
            this.toolTip.ShowAlways = true;
        }

        #region 数据

        /// <summary>
        /// With the default Top|Right anchor, widening the parent moves the item right by the full
        /// width change, and its vertical position stays put.
        /// </summary>
        private AnchorStyles anchor = AnchorStyles.Top | AnchorStyles.Right;
        /// <summary>
        /// Holds the parent's last seen client size; resize deltas are measured from it.
        /// </summary>
        private Size parentOldClientSize = Size.Empty;
        /// <summary>
        /// While true, the resize handler returns before moving the item and before refreshing
        /// parentOldClientSize.
        /// </summary>
        private bool autoLayout = true;
        private Control parent;
        private string text = string.Empty;
        private string tipText = string.Empty;
        private string name = string.Empty;
        private ContentAlignment textAlign = ContentAlignment.MiddleCenter;
        private ContentAlignment imageAlign = ContentAlignment.MiddleCenter;
        private Padding padding = new Padding(3);
        private Image image;
        private bool hovering = false;
        private bool mouseDown = false;
        private bool ischecked = false;
        private bool enabled = true;
        private object tag;
        /// <summary>
        /// Position and size in the parent's client coordinates; the default is 100x34 at the
        /// origin.
        /// </summary>
        private Rectangle bounds = new Rectangle(0, 0, 100, 34);
        private bool isShowTip = false;
        private ToolTip toolTip;

        #endregion

        #region 事件

        public event EventHandler<MouseEventArgs> MouseClick;
        public event EventHandler<EventArgs> EnableChanged;
        public event EventHandler<EventArgs> CheckedChanged;
        public event EventHandler<EventArgs> MouseEnter;
        public event EventHandler<EventArgs> MouseLeave;
        public event EventHandler<EventArgs> TextChanged;

        #endregion

        #region Public Properties

        [System.ComponentModel.DefaultValue(typeof(AnchorStyles), "Top, Right")]
        public AnchorStyles Anchor
        {
            get
            {
                return this.anchor;
            }
            set
            {
                this.anchor = value;
            }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool AutoLayout
        {
            get { return autoLayout; }
            set
            {
                autoLayout = value;
            }
        }

        /// <summary>
        /// 获取或设置MRToolItem的左上角坐标
        /// </summary>
        public Point Location
        {
            get
            {
                return this.bounds.Location;
            }
            // Only the rectangle changes here; no repaint or event follows, so the host must
            // redraw.
            set
            {
                this.bounds.Location = value;
            }
        }

        /// <summary>
        /// 获取或设置MRToolItem的大小信息
        /// </summary>
        public Size Size
        {
            get
            {
                return this.bounds.Size;
            }
            set
            {
                this.bounds.Size = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public Rectangle Bounds
        {
            get
            {
                return bounds;
            }
            set
            {
                bounds = value;
            }
        }

        [System.ComponentModel.DefaultValue(null)]
        public Image Image
        {
            get
            {
                return this.image;
            }
            // The parent is invalidated on every assignment, even when the same image is set
            // again.
            set
            {
                this.image = value;
                if (this.parent != null)
                {
                    this.parent.Invalidate(this.InvalidateRect);
                }
            }
        }

        /// <summary>
        /// 文本
        /// </summary>
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                // Equal text is ignored. On a change, TextChanged is raised before the parent is
                // invalidated.
                if (value != this.text)
                {
                    this.text = value;
                    this.OnTextChanged(EventArgs.Empty);
                    if (this.parent != null)
                    {
                        this.parent.Invalidate(this.InvalidateRect);
                    }
                }
            }
        }

        /// <summary>
        /// ToolTip里显示的文本
        /// </summary>
        public string TipText
        {
            get
            {
                return this.tipText;
            }
            set
            {
                this.tipText = value;
            }
        }

        /// <summary>
        /// 每一项是否需要显示Tip
        /// </summary>
        public bool IsShowTip
        {
            get { return this.isShowTip; }
            set { this.isShowTip = value; }
        }

        /// <summary>
        /// ToolItem的名称
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                // Null or empty values are ignored, so the previous name is kept.
                if (!string.IsNullOrEmpty(value))
                {
                    this.name = value;
                }
            }
        }

        /// <summary>
        /// 内边距
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(Padding), "3, 3, 3, 3")]
        public Padding Padding
        {
            get
            {
                return this.padding;
            }
            set
            {
                this.padding = value;
            }
        }

        /// <summary>
        /// 文本的绘制样式
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        public ContentAlignment TextAlign
        {
            get
            {
                return this.textAlign;
            }
            set
            {
                this.textAlign = value;
            }
        }

        /// <summary>
        /// 图片的绘制样式
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        public ContentAlignment ImageAlign
        {
            get
            {
                return this.imageAlign;
            }
            set
            {
                this.imageAlign = value;
            }
        }

        /// <summary>
        /// 获取或设置该对象是否可用
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                // Pressed and hover state are cleared through the fields, not through Hovering, so
                // this reset raises no MouseLeave.
                if (value != this.enabled)
                {
                    this.enabled = value;
                    this.mouseDown = false;
                    this.hovering = false;
                    if (this.parent != null)
                    {
                        this.parent.Invalidate(this.InvalidateRect);
                    }
                    this.OnEnableChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 获取或设置是否选中
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool Checked
        {
            get
            {
                return this.ischecked;
            }
            set
            {
                if (value != this.ischecked)
                {
                    this.ischecked = value;
                    if (this.parent != null)
                    {
                        this.parent.Invalidate(this.InvalidateRect);
                    }
                    this.OnCheckedChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Tag属性
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public object Tag
        {
            get
            {
                return this.tag;
            }
            set
            {
                this.tag = value;
            }
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// 鼠标悬浮的状态信息
        /// </summary>
        internal bool Hovering
        {
            get
            {
                return this.hovering;
            }
            // Only real transitions raise events: true raises MouseEnter, which may show the tip,
            // and false raises MouseLeave, which hides it.
            set
            {
                if (value != this.hovering)
                {
                    this.hovering = value;
                    if (value == true)
                    {
                        this.OnMouseEnter(EventArgs.Empty);
                    }
                    else
                    {
                        this.OnMouseLeave(EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// 鼠标按下
        /// </summary>
        internal bool MouseDown
        {
            get
            {
                return this.mouseDown;
            }
            set
            {
                this.mouseDown = value;
            }
        }

        /// <summary>
        /// 获取或设置MRToolBar对象
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        internal Control Parent
        {
            get
            {
                return this.parent;
            }
            set
            {
                // The handler is detached from the old parent before replacing it. Skipping equal
                // values prevents a second subscription to the same parent.
                if (value != this.parent)
                {
                    this.DetachParentEventHandler();
                    this.parent = value;
                    // A disposed parent gets no size snapshot, and AttachParentEventHandler also
                    // skips it.
                    if (this.parent != null && !this.parent.IsDisposed)
                    {
                        this.parentOldClientSize = this.parent.ClientSize;
                    }
                    this.AttachParentEventHandler();
                }
            }
        }

        /// <summary>
        /// Bounds shrunk by Padding. Example: bounds (0,0,100,34) with padding 3 gives (3,3,94,28).
        /// Only text uses this area.
        /// </summary>
        protected Rectangle ContentRect
        {
            get
            {
                Rectangle rect = this.Bounds;
                Rectangle contentRect = new Rectangle(rect.Left + this.Padding.Left, rect.Top + this.Padding.Top,
                    rect.Width - this.Padding.Horizontal, rect.Height - this.Padding.Vertical);
                return contentRect;
            }
        }

        /// <summary>
        /// Bounds grown by 2 pixels on each side, so the default (0,0,100,34) invalidates
        /// (-2,-2,104,38).
        /// </summary>
        private Rectangle InvalidateRect
        {
            get
            {
                Rectangle rect = this.Bounds;
                rect.Inflate(2, 2);
                return rect;
            }
        }

        #endregion

        #region Public Function

        /// <summary>
        /// Drawing order is background, then image, then text, so the text lands on top. A null
        /// argument draws nothing.
        /// </summary>
        public virtual void OnPaint(PaintEventArgs e)
        {
            if (e != null)
            {
                this.PaintBack(e);
                this.PaintImage(e.Graphics);
                this.PaintText(e.Graphics);
            }
        }
        #endregion

        #region Internal Function

        /// <summary>
        /// Only raises MouseClick; the item does not change its own state on a click.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal virtual void OnMouseClick(MouseEventArgs e)
        {
            if (this.MouseClick != null)
            {
                this.MouseClick.Invoke(this, e);
            }
        }
        #endregion

        #region Protected Function
        /// <summary>
        /// The image is aligned within the full Bounds, not ContentRect, so Padding does not move
        /// it.
        /// </summary>
        protected virtual void PaintImage(Graphics graphics)
        {
            if (graphics != null && this.Image != null)
            {
                graphics.DrawImage(this.Image, ContentAlignmentHelper.GetImageRectangle(
                    this.Bounds, this.Image.Size, this.ImageAlign));
            }
        }

        protected virtual void PaintText(Graphics graphics)
        {
            if (graphics != null && !string.IsNullOrEmpty(this.Text))
            {
                using (StringFormat format = new StringFormat())
                {
                    // Text too long for ContentRect ends with an ellipsis, and LineLimit keeps
                    // partly visible lines from being drawn.
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    format.FormatFlags = StringFormatFlags.LineLimit;
                    ContentAlignmentHelper.SetStringFormatAlign(format, this.TextAlign);

                    // Colour and font come from the shared theme, and a disabled item uses the
                    // theme's disabled text colour.
                    Color textClr = this.Enabled ? ThemeManager.Instance.ColorTable.TextBright : ThemeManager.Instance.ColorTable.TextBrightDisable;

                    using (SolidBrush brush = new SolidBrush(textClr))
                    {
                        graphics.DrawString(this.Text, ThemeManager.Instance.MenuFont, brush, this.ContentRect, format);
                    }
                }
            }
        }

        /// <summary>
        /// The five empty state hooks draw nothing here; subclasses override them to draw the
        /// background that PaintBack selects.
        /// </summary>
        protected virtual void PaintNormal(Graphics graphics)
        {
        }

        protected virtual void PaintInvalid(Graphics graphics)
        {
        }

        protected virtual void PaintChecked(Graphics graphics)
        {
        }

        protected virtual void PaintFloat(Graphics graphics)
        {
        }

        protected virtual void PaintPressed(Graphics graphics)
        {
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected virtual void OnMouseEnter(EventArgs e)
        {
            if (this.MouseEnter != null)
            {
                this.MouseEnter.Invoke(this, e);
            }
            // The tip shows only when IsShowTip is set and a tooltip exists, placed in the
            // parent's coordinates by GenerateTipLocation.
            if (isShowTip && toolTip != null)
            {
                toolTip.Show(this.tipText, this.parent, GenerateTipLocation());
            }
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected virtual void OnMouseLeave(EventArgs e)
        {
            if (this.MouseLeave != null)
            {
                this.MouseLeave.Invoke(this, e);
            }
            // The tip is hidden whatever IsShowTip is, so turning IsShowTip off while hovering
            // still clears it on leave.
            if (toolTip != null)
            {
                toolTip.Hide(this.parent);
            }
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected virtual void OnEnableChanged(EventArgs e)
        {
            if (this.EnableChanged != null)
            {
                this.EnableChanged.Invoke(this, e);
            }
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected virtual void OnCheckedChanged(EventArgs e)
        {
            if (this.CheckedChanged != null)
            {
                this.CheckedChanged.Invoke(this, e);
            }
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected virtual void OnTextChanged(EventArgs e)
        {
            if (this.TextChanged != null)
            {
                this.TextChanged.Invoke(this, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // 释放对非托管资源的引用
            if (disposing && toolTip != null)
            {
                // The tooltip is released only on an explicit dispose and set to null, which stops
                // later enter and leave calls from using it.
                toolTip.Dispose();
                toolTip = null;
            }
            // Detaching runs whether or not disposing is true, so the parent stops calling back
            // into this item.
            this.DetachParentEventHandler();
            base.Dispose(disposing);
        }

        #endregion

        #region Private Function

        /// <summary>
        /// Expects Parent to be set, since the parent's Enabled is read here. State precedence is
        /// disabled item or parent, then checked, then pressed, then hovering, then normal; for
        /// example, a checked item under the mouse paints as checked.
        /// </summary>
        private void PaintBack(PaintEventArgs e)
        {
            if (e != null)
            {
                if (!this.Enabled || !(this.parent.Enabled))
                {
                    PaintInvalid(e.Graphics);
                }
                else if (this.Checked)
                {
                    this.PaintChecked(e.Graphics);
                }
                else if (this.MouseDown)
                {
                    this.PaintPressed(e.Graphics);
                }
                else if (this.Hovering)
                {
                    this.PaintFloat(e.Graphics);
                }
                else
                {
                    this.PaintNormal(e.Graphics);
                }
            }
        }

        private void AttachParentEventHandler()
        {
            if (this.parent != null && !this.parent.IsDisposed)
            {
                this.parent.ClientSizeChanged += new EventHandler(OnParentClientSizeChanged);
            }
        }

        private void DetachParentEventHandler()
        {
            if (this.parent != null && !this.parent.IsDisposed)
            {
                // Removing a freshly created delegate works because delegates compare equal when
                // they share target and method.
                this.parent.ClientSizeChanged -= new EventHandler(OnParentClientSizeChanged);
            }
        }

        private void OnParentClientSizeChanged(object sender, EventArgs e)
        {
            // Before the parent has a handle, only the baseline size is tracked, so layout during
            // creation does not move the item.
            if (!this.parent.IsHandleCreated)
            {
                this.parentOldClientSize = this.parent.ClientSize;
                return;
            }
            if (this.autoLayout)
            {
                return;
            }
            int deltaX, deltaY;
            int left, top, right, bottom;
            Size clientSize = this.parent.ClientSize;
            deltaX = clientSize.Width - this.parentOldClientSize.Width;
            deltaY = this.parent.ClientSize.Height - this.parentOldClientSize.Height;
            left = this.bounds.Left;
            top = this.bounds.Top;
            right = this.bounds.Right;
            bottom = this.bounds.Bottom;
            // Neither Left nor Right means the item shifts by half the change. Example: parent 800
            // to 900 wide gives deltaX 100, so left and right move 50. Integer division drops odd
            // pixels, so deltaX 5 moves it 2.
            if ((this.anchor & AnchorStyles.Left) == 0 && (this.anchor & AnchorStyles.Right) == 0)
            {
                left = left + deltaX / 2;
                right = right + deltaX / 2;
            }
            else if ((this.anchor & AnchorStyles.Left) == 0 && (int)AnchorStyles.Right == ((int)this.anchor & (int)AnchorStyles.Right))
            {
                left = left + deltaX;
                right = right + deltaX;
            }
            else if ((int)AnchorStyles.Left == ((int)this.anchor & (int)AnchorStyles.Left) && (int)AnchorStyles.Right == ((int)this.anchor & (int)AnchorStyles.Right))
            {
                right = right + deltaX;
            }
            // The vertical rules mirror the horizontal ones: neither Top nor Bottom shifts by
            // half, Bottom alone shifts fully, both stretch, and Top alone stays put.
            if ((this.anchor & AnchorStyles.Top) == 0 && (this.anchor & AnchorStyles.Bottom) == 0)
            {
                top = top + deltaY / 2;
                bottom = bottom + deltaY / 2;
            }
            else if ((this.anchor & AnchorStyles.Top) == 0 && (int)AnchorStyles.Bottom == ((int)this.anchor & (int)AnchorStyles.Bottom))
            {
                top = top + deltaY;
                bottom = bottom + deltaY;
            }
            else if ((int)AnchorStyles.Top == ((int)this.anchor & (int)AnchorStyles.Top) && (int)AnchorStyles.Bottom == ((int)this.anchor & (int)AnchorStyles.Bottom))
            {
                bottom = bottom + deltaY;
            }
            // The new bounds are stored before the baseline is updated, so the next resize
            // measures from this size.
            this.Bounds = Rectangle.FromLTRB(left, top, right, bottom);
            this.parentOldClientSize = this.parent.ClientSize;
        }


        /// <summary>
        /// 计算Tooltip在父控件中的显示位置
        /// </summary>
        private Point GenerateTipLocation()
        {
            Point location = this.Location;

            // The tip sits 20 pixels left of the item's horizontal centre and 2 pixels below its
            // bottom. Example: bounds (10,0,100,34) give (40,36).
            return new Point(location.X + this.bounds.Width / 2 - 20, Location.Y + this.bounds.Height + 2);
        }
        #endregion
    }
}
