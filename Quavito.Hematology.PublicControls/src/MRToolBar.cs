/*
 * Draws a custom-painted toolbar that lays its items out in a row or a column inside ItemsBounds,
 * which leaves a 10-pixel strip on the left. Changing Direction, Offset, ItemSize or ItemSpace, or
 * resizing the control, recomputes every item's Bounds through CalcButtonItemBounds and then
 * repaints. Painting draws a three-image background in horizontal mode, then asks each item that
 * overlaps the item area to paint itself, clipped to that area. Mouse handling goes to an
 * MRToolItemMouseSensor. The sensor sees the toolbar through the private adapter
 * ItemsSensorableObj.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Quavito.Hematology.PublicControls
{
    [Designer(typeof(MRToolBarDesigner))]
    public class MRToolBar : Control
    {
        /// <summary>
        /// Double-buffered user painting with redraw on resize. Selectable is turned off so the
        /// control is not made a focus target. The sensor is built after the item collection
        /// because its adapter reads Items.
        /// </summary>
        public MRToolBar()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);

            SetStyle(ControlStyles.Selectable, false);
            buttonItems = new MRToolItemCollection(this);
            this.itemsSensor = new MRToolItemMouseSensor(new ItemsSensorableObj(this));
        }

        #region Fields

        /// <summary>
        /// Gap in pixels between neighbouring items along the layout axis; the setter refuses
        /// negative values.
        /// </summary>
        private int itemSpace;
        private MRToolItemCollection buttonItems;
        /// <summary>
        /// Length of each item along the layout axis: its width when horizontal, its height when
        /// vertical.
        /// </summary>
        private int itemSize = 100;
        private ToolBarDirection direction;
        /// <summary>
        /// Shift of the first item along the layout axis. A negative value moves items before
        /// ItemsBounds, where clipping hides them.
        /// </summary>
        private int offset;
        /// <summary>
        /// The three images are handed to DrawHelper.Draw3Combination in that order for the
        /// horizontal background.
        /// </summary>
        private Image bkgImg1;
        private Image bkgImg2;
        private Image bkgImg3;

        /// <summary>
        /// 按钮鼠标动作传感器
        /// </summary>
        private MRToolItemMouseSensor itemsSensor;

        private System.ComponentModel.IContainer components;

        #endregion

        #region Properties


        /// <summary>
        /// 背景图片
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image BkgImg1 { get { return bkgImg1; } set { bkgImg1 = value; } }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image BkgImg2 { get { return bkgImg2; } set { bkgImg2 = value; } }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image BkgImg3 { get { return bkgImg3; } set { bkgImg3 = value; } }

        /// <summary>
        /// Items区域
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Rectangle ItemsBounds
        {
            get
            {
                // Example: a 400x40 toolbar gives (10, 0, 390, 40). Layout, clipping and the mouse
                // sensor all use this same rectangle.
                return new Rectangle(10, 0, Width - 10, Height);
            }
        }

        /// <summary>
        /// 方向
        /// </summary>
        [DefaultValue(typeof(ToolBarDirection), "Horizontal")]
        public ToolBarDirection Direction
        {
            get { return direction; }
            set
            {
                if (value != direction)
                {
                    direction = value;
                    CalcButtonItemBounds();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 偏移
        /// </summary>
        [DefaultValue(0)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public int Offset
        {
            get { return this.offset; }
            set
            {
                if (value != this.offset)
                {
                    this.offset = value;
                    CalcButtonItemBounds();
                    Invalidate();
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public int SelectedItem
        {
            // Returns the index of the last checked item, or -1 when none is checked.
            get
            {
                int slItem = -1;
                for (int i = 0; i < buttonItems.Count; i++)
                {
                    if (buttonItems[i].Checked)
                    {
                        slItem = buttonItems.IndexOf(buttonItems[i]);
                    }
                }
                return slItem;
            }
            // Out-of-range indexes and disabled items are ignored. Otherwise the item is checked
            // if it is not already, and the control repaints. This setter does not itself uncheck
            // other items.
            set
            {
                if (value < 0 || value >= buttonItems.Count)
                {
                    return;
                }
                for (int i = 0; i < buttonItems.Count; i++)
                {
                    if (!buttonItems[value].Enabled)
                    {
                        return;
                    }
                    if (!buttonItems[value].Checked)
                    {
                        buttonItems[value].Checked = true;
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// ButtonItem尺寸
        /// </summary>
        [Description("ButtonItem尺寸")]
        public int ItemSize
        {
            get { return itemSize; }
            set
            {
                if (value != itemSize)
                {
                    itemSize = value;
                    CalcButtonItemBounds();
                    Invalidate();
                }
            }
        }

        [DefaultValue(0)]
        public int ItemSpace
        {
            get { return itemSpace; }
            set
            {
                // Negative spacing is silently ignored, leaving the previous value.
                if (value >= 0 && value != itemSpace)
                {
                    itemSpace = value;
                    CalcButtonItemBounds();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// ButtonItem集合
        /// </summary>
        [Browsable(false)]
        [Description("ButtonItem集合")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MRToolItemCollection Items
        {
            // Content serialization lets the designer write out the items themselves, since the
            // collection has no setter.
            get { return buttonItems; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// 设置ButtonItem排列信息
        /// </summary>
        public void CalcButtonItemPanelSize()
        {
            // The null check covers calls made before the constructor has created the collection,
            // such as a size change raised during InitializeComponent.
            if (buttonItems != null)
            {
                CalcButtonItemBounds();
                Invalidate();
            }
        }

        /// <summary>
        /// <see cref="M:Control.OnSizeChanged"/>
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Item height in horizontal mode and width in vertical mode follow ItemsBounds, so
            // every resize needs a fresh layout.
            this.CalcButtonItemPanelSize();
        }

        /// <summary>
        /// <see cref="M:Control.OnPaintBackground"/>
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
            if (pevent == null)
            {
                return;
            }
            Rectangle dispRect = new Rectangle(0, 0, Width, Height);
            // A vertical toolbar gets only the base background, not the three images.
            if (direction == ToolBarDirection.Horizontal)
            {
                DrawHelper.Draw3Combination(pevent.Graphics, this.BkgImg1, this.BkgImg2, this.BkgImg3, dispRect);
            }
        }

        /// <summary>
        /// <see cref="M:Control.OnPaint"/>
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            PaintItems(e);
        }

        /// <summary>
        /// 绘制Item
        /// </summary>
        /// <param name="e"></param>
        private void PaintItems(PaintEventArgs e)
        {
            if (this.Items == null || this.Items.Count == 0)
            {
                return;
            }
            // Skips item painting when the invalidated area does not reach the item area.
            Rectangle rectItems = Rectangle.Intersect(e.ClipRectangle, this.ItemsBounds);
            if (rectItems.Width <= 0 || rectItems.Height <= 0)
            {
                return;
            }

            GraphicsContainer gc = null;
            // The container scopes the quality settings and the clip below, so EndContainer
            // restores the Graphics for later drawing.
            gc = e.Graphics.BeginContainer();

            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            using (Region region = new Region(this.ItemsBounds))
            {
                // The clip keeps items shifted by Offset from drawing over the left margin or past
                // the end.
                e.Graphics.Clip = region;
                foreach (MRToolItem bi in this.Items)
                {
                    // Items wholly outside the item area, such as ones scrolled away by Offset,
                    // are not asked to paint.
                    Rectangle rectBI = Rectangle.Intersect(this.ItemsBounds, bi.Bounds);
                    if (rectBI.Width > 0 && rectBI.Height > 0)
                        bi.OnPaint(e);
                }


            }

            e.Graphics.EndContainer(gc);
        }

        /// <summary>
        /// 计算ButtonItem位置
        /// </summary>
        private void CalcButtonItemBounds()
        {
            // Example, horizontal with ItemsBounds (10, 0, 390, 40), Offset 0, ItemSize 100 and
            // ItemSpace 5: five items get X = 10, 115, 220, 325 and 430, each 100x40. The fifth
            // lies outside the area and is not painted.
            if (this.buttonItems == null || this.buttonItems.Count == 0)
            {
                return;
            }
            Rectangle rect = new Rectangle();
            switch (this.direction)
            {
                case ToolBarDirection.Horizontal:
                    {
                        rect.X = this.ItemsBounds.Left + this.Offset;
                        rect.Y = this.ItemsBounds.Top;
                        rect.Width = itemSize;
                        rect.Height = this.ItemsBounds.Height;
                        foreach (MRToolItem bi in this.buttonItems)
                        {
                            bi.Bounds = rect;
                            rect.X += itemSize + this.itemSpace;
                        }
                        break;
                    }
                case ToolBarDirection.Vertical:
                    {
                        rect.X = this.ItemsBounds.Left;
                        // Vertical mode moves Offset to the Y axis, and each item takes the full
                        // item-area width.
                        rect.Y = this.ItemsBounds.Top + this.Offset;
                        rect.Width = this.ItemsBounds.Width;
                        rect.Height = itemSize;
                        foreach (MRToolItem bi in this.buttonItems)
                        {
                            bi.Bounds = rect;
                            rect.Y += rect.Height + this.itemSpace;
                        }
                        break;
                    }
            }
        }
        #endregion

        #region  Overrides
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The sensor is disposed only once and then dropped, so a second Dispose call skips
            // it.
            if (disposing && itemsSensor != null && !itemsSensor.Disposed)
            {
                itemsSensor.Dispose();
                itemsSensor = null;
            }
            base.Dispose(disposing);
        }
        #endregion
        #region  Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "VistaMenuControl";
            this.Size = new System.Drawing.Size(400, 40);
            this.ResumeLayout(false);

        }
        #endregion

        #region  Inner Types
        /// <summary>
        /// Gives the mouse sensor the toolbar, its items and ItemsBounds without exposing the whole
        /// control type to it.
        /// </summary>
        private class ItemsSensorableObj : ISensorableObj
        {
            private MRToolBar sensorableObj;

            public ItemsSensorableObj(MRToolBar ctrl)
            {
                sensorableObj = ctrl;
            }

            #region ISensorableObj 成员

            public Control Control
            {
                get { return this.sensorableObj; }
            }

            public System.Collections.ObjectModel.Collection<MRToolItem> Items
            {
                get { return this.sensorableObj.Items; }
            }

            public Rectangle SensorableBounds
            {
                // Returning ItemsBounds keeps hit testing on the same area the items are laid out
                // and clipped to.
                get { return this.sensorableObj.ItemsBounds; }
            }

            #endregion
        }

       
        #endregion
    }
}
