/*
 * A WinForms user control that draws a 2D graph into an off-screen bitmap and paints that bitmap
 * onto itself. RedrawGraph rebuilds the graph: it computes the plot rectangle from the control
 * size and CoordMargin, replaces the bitmap and its Graphics, clears to CoordBackColor, then calls
 * the overridable DrawData and DrawLabelAndAxis in that order and invalidates. Loading, resizing,
 * and changing the back color or margin each trigger it. OnPaint stretches the bitmap over the
 * control, or shows a pasted image instead after Render(Image). Subclasses use the bitmap's
 * Graphics, the pen and the brush through internal properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 平面坐标系画板
    /// </summary>
    public class CoordinateGraphCtrl2D : UserControl
    {
        #region init data 

        #region 外部输入变量

        // 是否使用粘贴图片
        private bool usePasteImage = false;
        // 坐标背景图
        private Image coordBackImage = null;
        // 打印图片作图设备
        private Graphics dc = null;
        // 作图画布
        private Bitmap canvasImage = null;
        // 打印标记
        private bool isprint = false;
        // 坐标字体
        private Font coordScaleFont = new Font("Arial", 7);
        // 坐标标题字体
        private Font coordTitleFont = new Font("Arial", 10);
        // 刻度线长度
        private int coordScaleLineLen = 4;
        #endregion

        #region 控制变量
        // 是否进行绘图
        private bool canRender = true;
        #endregion

        // 设计器组件容器
        private System.ComponentModel.IContainer components;

        // 绘图设备
        private Pen generalPen = new Pen(Color.White);
        // 文字刷
        private SolidBrush generalBrush = new SolidBrush(Color.White);
        // 背景色
        private Color coordBackColor = Color.Black;
        // 坐标轴颜色
        private Color coordAxisColor = Color.White;
        // 坐标字体颜色
        private Color coordTextColor = Color.White;
        // 坐标标题颜色
        private Color coordTitleColor = Color.White;
        // X轴单位
        private string coordXunit = "x";
        // Y轴单位
        private string coordYunit = "y";
        // 坐标标题
        private string coordTitle = "title";
        // 坐标字符格式
        private StringFormat strFmt = new StringFormat();
        //坐标边距
        private Padding coordMargin = new Padding(10);
        // 是否有彩色打印机
        private bool iscolorfulPrint = true;

        #endregion
 
        #region method
		// 默认构造函数
        public CoordinateGraphCtrl2D()
        {
            InitializeComponent();
            // Double-buffered user painting with a full repaint on resize; OnPaint itself only
            // copies a prepared image.
            this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer,
                true);
        }

        #region property
        // 画面
        public Image Image
        {
            get
            {
                // Returns the pasted image while paste mode is on, even if that image is null,
                // otherwise the rendered canvas.
                if (usePasteImage)
                {
                    return coordBackImage;
                }
                return canvasImage;
            }
        }

        // 坐标背景图像
        public Image CoordBackImage
        {
            get { return coordBackImage; }
            set { coordBackImage = value; }
        }

        // 坐标刻度字体
        public Font CoordScaleFont
        {
            get { return coordScaleFont; }
            set { coordScaleFont = value; }
        }
        // 坐标标题字体
        public Font CoordTitleFont
        {
            get { return coordTitleFont; }
            set { coordTitleFont = value; }
        }

        // 画布
        public Bitmap CanvasImage
        {
            get { return canvasImage; }
        }
        // 坐标轴刻度指示线长度
        public int CoordScaleLineLen
        {
            get { return coordScaleLineLen; }
            set 
            {
                // Negative lengths are ignored and the previous length is kept.
                if (value >= 0)
                {
                    coordScaleLineLen = value;
                }
            }
        }
        // X轴单位
        public string CoordXunit
        {
            get { return coordXunit; }
            set { coordXunit = value; }
        }
        // Y轴单位
        public string CoordYunit
        {
            get { return coordYunit; }
            set { coordYunit = value; }
        }
        // 坐标轴标题
        public string CoordTitle
        {
            get { return coordTitle; }
            set { coordTitle = value; }
        }

        // 坐标轴颜色
        public Color CoordAxisColor
        {
            get { return coordAxisColor; }
            set { coordAxisColor = value; }
        }
        // 坐标上标签文字的颜色
        public Color CoordTextColor
        {
            get { return coordTextColor; }
            set { coordTextColor = value; }
        }
        // 坐标上标题文字的颜色
        public Color CoordTitleColor
        {
            get { return coordTitleColor; }
            set { coordTitleColor = value; }
        }
        // 图表的整体背景色
        public Color CoordBackColor
        {
            get { return coordBackColor; }
            set
            {
                // Redraws only when the color actually changes; any change triggers a full
                // RedrawGraph immediately.
                if (value != coordBackColor)
                {
                    coordBackColor = value;
                    RedrawGraph();
                }
            }
        }

        // 控件四至边距
        public Padding CoordMargin
        {  
            get { return coordMargin;}
            set
            {
                // Padding comparison covers all four sides; any change rebuilds the graph at once.
                if (value != coordMargin)
                {
                    coordMargin = value;
                    RedrawGraph();
                }
            }
        }
        //是否打印
        public bool Isprint
        {
            get { return isprint; }
            set { isprint = value; }
        }

        // 打印彩色/单色设置
        public bool IscolorfulPrint
        {
            get { return iscolorfulPrint; }
            set { iscolorfulPrint = value; }
        }

        internal Graphics DC
        {
            // Null before the first successful RedrawGraph and whenever the control has no area
            // for a bitmap.
            get { return dc; }
        }

        internal Pen GeneralPen
        {
            // Shared pen; drawing code that changes its color restores it before returning.
            get { return generalPen; }
        }

        internal SolidBrush GeneralBrush
        {
            get { return generalBrush; }
        }

        protected bool CanRender
        {
            get { return canRender; }
            set { canRender = value; }
        }

        protected bool UsePasteImage
        {
            get { return usePasteImage; }
            set { usePasteImage = value; }
        }
        /// <summary>
        /// 显示检测图形区域
        /// </summary>
        private Rectangle coordRect;

        /// <summary>
        /// Recomputed from the current size and margin on every read, and also written back to the
        /// coordRect field; width and height are clamped at 0. A 300×200 control with margin
        /// (10,10,10,23) gives X 10, Y 10, width 280, height 167; a margin wider than the control
        /// gives width 0.
        /// </summary>
        protected Rectangle CoordRect
        {
            get
            {
                // 这两个前提必定是成立的，也方便子类以这两个前提为基础演算
                coordRect = new Rectangle(coordMargin.Left, coordMargin.Top,
                                          this.Width - coordMargin.Horizontal,
                                          this.Height - coordMargin.Vertical);
                coordRect.Width = coordRect.Width <= 0 ? 0 : coordRect.Width;
                coordRect.Height = coordRect.Height <= 0 ? 0 : coordRect.Height;
                return coordRect;
            }
        }

        #endregion

        #region virtual method
        // 保存Chart图表为图片
        public virtual bool Save(string fileName)
        {
            // Defaults to the BMP format.
            return Save(fileName, ImageFormat.Bmp);
        }
        //重载，保存Chart图表为图片
        public virtual bool Save(string fileName, ImageFormat fmtStyle)
        {
            // Returns false when nothing has been rendered yet or the last size had no area;
            // exceptions from Bitmap.Save, such as an invalid path, propagate to the caller.
            if (canvasImage == null)
            {
                return false;
            }

            canvasImage.Save(fileName, fmtStyle);
            return true;
        }
        // 子类需要重写
        public virtual bool IsDataValid()
        {
            return false;
        }
        // 子类需要重写 
        public virtual void ClearData()
        {

        }
        // 初始化
        public virtual void Initialize()
        {

        }
        // 使用指定图片作为画面
        public void Render(Image img)
        {
            // The image is not copied into the canvas; it is drawn stretched over the control on
            // each paint, and the canvas is not shown while paste mode is on.
            this.CoordBackImage = img;
            this.UsePasteImage = true;
            this.Invalidate();
        }
        #endregion

        #region static method
        // 计算字符串在一个绘制设备上绘出来需要的宽度和高度
        internal static SizeF GetStringSize(Graphics dc, Font font, string str)
        {
            // Returns an empty size for a null Graphics or an empty string, so callers can measure
            // optional text without checks.
            if (dc == null || string.IsNullOrEmpty(str))
            {
                return SizeF.Empty;
            }
            return dc.MeasureString(str, font);
        }

        // 创建一个图片和图片对象的画布
        internal static Bitmap CreateBitmap(Size imageSize, ref Graphics graphImage)
        {
            // The ref argument is cleared first, so on every failure path the caller's Graphics
            // variable ends up null; a non-positive width or height creates no bitmap.
            graphImage = null;

            // 判断图片的宽高是否合法
            if (imageSize.Width <= 0 || imageSize.Height <= 0)
            {
                return null;
            }

            // 创建图片对象
            Bitmap image = new Bitmap(imageSize.Width, imageSize.Height);
            if (image != null)
            {
                graphImage = Graphics.FromImage(image);
            }

            if (graphImage != null)
            {
                return image;
            }

            return null;
        }

        #endregion

        #region 作图相关
        // 绘制图像
        internal void RedrawGraph()
        {
            if (!canRender)
            {
                return;
            }
            CalcAreas(); // 1. 计算坐标轴标签所占面积并自动调节内边距
            // This hook runs after the rectangle is known but before the new bitmap exists, so it
            // can compute positions but cannot draw.
            TranslateToDrawData(); // 3. 按控件的高宽摆放各点

            // The Graphics is disposed before the bitmap it draws on; both are replaced on every
            // call.
            if (dc != null) dc.Dispose();
            if (canvasImage != null) canvasImage.Dispose();
            dc = null;
            canvasImage = CreateBitmap(this.Size, ref dc);
            // A zero-size control gets no canvas; the method returns without invalidating, and
            // OnPaint then draws nothing because canvasImage is null.
            if (canvasImage == null)
            {
                return;
            }

            // 在新的Bitmap图像上操作
            ClearControl();

            // Data is drawn first and the axes and labels afterwards, so the axes and labels
            // appear on top.
            DrawData();

            // 移到需要用到控件对象外的绘图
            DrawLabelAndAxis();
		
            this.Invalidate();
        }
        // 计算坐标轴标签所占面积并自动调节内边距
        internal void CalcAreas()
        {
            // 计算可以作图的矩形区域
            coordRect = new Rectangle(coordMargin.Left, coordMargin.Top,
                                      this.Width - coordMargin.Horizontal,
                                      this.Height - coordMargin.Vertical);
            // Same clamp as CoordRect: a margin larger than the control yields a zero-size
            // rectangle.
            coordRect.Width = coordRect.Width <= 0 ? 0 : coordRect.Width;
            coordRect.Height = coordRect.Height <= 0 ? 0 : coordRect.Height;
        }

        // 清除背景
        internal void ClearControl()
        {
            if (dc != null)
            {
                // Fills the whole bitmap, margins included, not just CoordRect.
                dc.Clear(coordBackColor);
            }
        }

        // 子类需要重写 
        internal virtual void  TranslateToDrawData()
        {
           
        }
        // 子类需要重写 
        internal virtual void DrawData()
        {
            
        }

        // 作指示线和注解
        internal virtual void DrawLabelAndAxis()
        {
            // 绘制坐标系
            if (dc != null)
            {
                Rectangle rect = CoordRect;

                // 保存颜色
                Color  penColor = generalPen.Color;
                Color  brushColorTemp = generalBrush.Color;

                // 坐标刻度轴
                generalPen.Color = coordAxisColor;
                // Axes run along the left and bottom edges of CoordRect, unlike
                // ChromatoGraphCtrl2D, whose X axis sits lower.
                dc.DrawLine(generalPen, rect.Location, new Point(rect.Left, rect.Bottom));//Y轴
                dc.DrawLine(generalPen, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom));//X轴

                generalBrush.Color = coordTextColor;
                // Y 轴的单位标题
                if (!string.IsNullOrEmpty(coordYunit))
                {
                    SizeF size = GetStringSize(dc, coordScaleFont, coordYunit);
                    // The transform moves the origin left of the axis and rotates by -90 degrees,
                    // so the unit text runs upward from rect.Top + width to rect.Top, just left of
                    // the Y axis. The two steps are undone in reverse order, so later drawing uses
                    // the earlier coordinates.
                    dc.TranslateTransform(rect.Left - size.Height + 1, rect.Top + size.Width);
                    dc.RotateTransform(-90.0f);
                    dc.DrawString(coordYunit, coordScaleFont, generalBrush, System.Drawing.Point.Empty);
                    dc.RotateTransform(90.0f);
                    dc.TranslateTransform(-(rect.Left - size.Height + 1), -(rect.Top + size.Width));
                }

                // 坐标标题
                if (!string.IsNullOrEmpty(coordTitle))
                {
                    Size size = dc.MeasureString(coordTitle, coordTitleFont).ToSize(); // 得到字符串占有面积
                    generalBrush.Color = this.coordTitleColor;
                    // The title starts 5 px right of the Y axis, with its bottom edge 3 px below
                    // rect.Top.
                    dc.DrawString(coordTitle, coordTitleFont, generalBrush, (PointF)new Point(rect.Left + 5, rect.Top - size.Height + 3));
                }

                // 还原颜色
                generalBrush.Color = brushColorTemp;
                generalPen.Color = penColor;
            }
        }
        #endregion
        #endregion

        #region overrider method
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // First render once the control is loaded and has its initial size.
            RedrawGraph();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (usePasteImage)
            {
                if (coordBackImage != null)
                {
                    // The pasted image is stretched to the full control, margins included.
                    e.Graphics.DrawImage(coordBackImage, new Rectangle(0, 0, this.Width, this.Height));
                }
            }
            else if(canvasImage != null)
            {
                // The canvas is created at the control's size, so it is normally drawn at 1:1.
                e.Graphics.DrawImage(canvasImage, new Rectangle(0, 0, this.Width, this.Height));
            }
            
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Each size change rebuilds the canvas at the new size.
            RedrawGraph();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                // Releases the string format, pen, brush, Graphics and both fonts.
                if (strFmt != null)
                {
                    strFmt.Dispose();
                    strFmt = null;
                }
                if (generalPen != null)
                {
                    generalPen.Dispose();
                    generalPen = null;
                }
                if (generalBrush != null)
                {
                    generalBrush.Dispose();
                    generalBrush = null;
                }
                if (dc != null)
                {
                    dc.Dispose();
                    dc = null;
                }
                // The background image is only dereferenced, not disposed, so an image passed to
                // Render(Image) stays the caller's to dispose.
                if (coordBackImage != null)
                {
                    coordBackImage = null;
                }
                if (coordScaleFont != null)
                {
                    coordScaleFont.Dispose();
                    coordScaleFont = null;
                }
                if (coordTitleFont != null)
                {
                    coordTitleFont.Dispose();
                    coordTitleFont = null;
                }
                if (canvasImage != null)
                {
                    canvasImage = null;
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
