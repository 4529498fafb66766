/*
 * Paints a caption bar that stretches a themed background image across its full size and draws a
 * logo at a fixed horizontal offset. It also paints a second set of tool items, AssistItems, on
 * top of whatever the MRToolBar base draws. The base item layout is confined by ItemsBounds to a
 * band between the logo area and a right-hand tool area. Mouse sensing for the assist items goes
 * through a separate MRToolItemMouseSensor. That sensor sees the bar through a private adapter
 * that exposes the assist collection and the whole client rectangle. Images are read from
 * ThemeManager.Instance on every paint, so changing the caption bar image table takes effect on
 * the next repaint.
 */
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Text;
namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 自由放置TabItem和Tool的CaptionBar
    /// </summary>
    [Designer(typeof(MRFlowCaptionBarDesigner))]
    public class MRFlowCaptionBar : MRToolBar
    {
        /// <summary>
        /// 释放资源所使用的组件。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 属性
        /// <summary>
        /// 辅助的ToolItem集合
        /// </summary>
        private MRToolItemCollection assistItems;

        /// <summary>
        /// Sensor that handles mouse input for AssistItems only, kept apart from the base toolbar's
        /// own items; this control owns it and disposes it.
        /// </summary>
        private MRToolItemMouseSensor assistItemsSensor;

        /// <summary>
        /// Logo图片左上角的横坐标
        /// </summary>
        private int logoLeft = 18;

        /// <summary>
        /// 第一个TabItem左上角的横坐标
        /// </summary>
        private int firstTabLeft = 191;

        /// <summary>
        /// 工具绘制区域的宽度
        /// </summary>
        private int toolWidth = 480;

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public MRFlowCaptionBar()
        {
            this.InitializeComponent();
            // The collection receives this control as its owner, and it exists before the sensor
            // is built, so the adapter never returns a null Items collection once construction
            // ends.
            this.assistItems = new MRToolItemCollection(this);
            this.assistItemsSensor = new MRToolItemMouseSensor(new AssistItemsSensorableObj(this));
        }
        #endregion

        #region 重写基类方法

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The Disposed check and setting the field to null make repeated Dispose calls skip
            // the sensor.
            if (disposing && this.assistItemsSensor != null && !this.assistItemsSensor.Disposed)
            {
                this.assistItemsSensor.Dispose();
                this.assistItemsSensor = null;
            }         
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #region 属性
        /// <summary>
        /// 辅助绘制TabItem集合 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        [Description("Assist ButtonItem集合")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public MRToolItemCollection AssistItems
        {
            get
            {
                return this.assistItems;
            }
        }

        /// <summary>
        /// 表示TabItem绘制的区域(除去Logo和Tool的区域)
        /// </summary>
        public override Rectangle ItemsBounds
        {
            get
            {
                // The band starts after the logo area and ends where the tool area begins; with
                // the defaults and a 1280-pixel-wide bar it is x 191 to 800, which is 609 wide. A
                // bar narrower than 671 pixels gives a negative width.
                return new Rectangle(this.firstTabLeft, 0, this.Width - this.firstTabLeft - this.toolWidth, this.Height);
            }
        }

        /// <summary>
        /// 获取或者设置Logo图片左上角的横坐标
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public int LogoLeft
        {
            get
            {
                return this.logoLeft;
            }
            set
            {
                this.logoLeft = value;
            }
        }

        /// <summary>
        /// 获取或者设置第一个TabItem左上角的横坐标
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public int FirstTabLeft
        {
            get
            {
                return this.firstTabLeft;
            }
            set
            {
                this.firstTabLeft = value;
            }
        }

        /// <summary>
        /// 获取或者设置工具绘制区域的宽度
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public int ToolWidth
        {
            get
            {
                return this.toolWidth;
            }
            set
            {
                this.toolWidth = value;
            }
        }

        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // The base background is painted first, and the theme images are then drawn over it.
            base.OnPaintBackground(pevent);
            if(pevent == null)
            {
                return;
            }
            // The image is stretched to the whole control, using its full height and all columns
            // except the last as the source.
            Image backGround = ThemeManager.Instance.CaptionBarImageTable.BackGround;
            if(backGround != null)
            {
                //背景图片只取第一行象素用于拉伸
                pevent.Graphics.DrawImage(backGround, new Rectangle(0, 0, this.Width, this.Height), new Rectangle(0, 0, 
                    backGround.Width - 1, backGround.Height), GraphicsUnit.Pixel);
            }
            Image logo = ThemeManager.Instance.CaptionBarImageTable.Logo;
            if(logo != null)
            {
                // The logo is drawn at its natural size, top-aligned, at LogoLeft; it is not
                // clipped to the area left of FirstTabLeft.
                pevent.Graphics.DrawImage(logo, new Rectangle(this.logoLeft, 0, logo.Width, logo.Height));
            }
        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Assist items are painted after the base content, so they appear above it.
            this.PaintAssistItems(e);
        }

        /// <summary>
        /// 绘制辅助的ToolItem
        /// </summary>
        /// <param name="e"></param>
        private void PaintAssistItems(PaintEventArgs e)
        {
            if(this.AssistItems == null || this.AssistItems.Count == 0)
            {
                return;
            }
            // The container saves the graphics state, so the quality settings and the clip set
            // below are rolled back by EndContainer and do not affect later painting.
            GraphicsContainer container = e.Graphics.BeginContainer();
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
           e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            using (Region clip = new Region(new Rectangle(0, 0, this.Width, this.Height)))
            {
                // The clip is limited to the control's client rectangle, and every assist item
                // draws through the same PaintEventArgs.
                e.Graphics.Clip = clip;
                foreach (MRToolItem item in this.AssistItems)
                {
                    // Items are painted in collection order, so a later item covers an earlier one
                    // wherever they overlap.
                    item.OnPaint(e);
                }
                
            }
            e.Graphics.EndContainer(container);
        }
        #endregion

        /// <summary>
        /// 辅助ToolItem的鼠标感应对象
        /// </summary>
        private class AssistItemsSensorableObj : ISensorableObj
        {
            private MRFlowCaptionBar sensorableObj;
            public AssistItemsSensorableObj(MRFlowCaptionBar ctrl)
            {
                this.sensorableObj = ctrl;
            }
            #region ISensorableObj 成员

            public Control Control
            {
                get 
                {
                    return this.sensorableObj;
                }
            }

            public System.Collections.ObjectModel.Collection<MRToolItem> Items
            {
                get 
                {
                    return this.sensorableObj.AssistItems;
                }
            }

            public Rectangle SensorableBounds
            {
                get
                {
                    // The sensing area covers the whole control, not just ItemsBounds, so assist
                    // items can sit anywhere on the bar, including over the logo or tool area.
                    return new Rectangle(0, 0, this.sensorableObj.Width, this.sensorableObj.Height);
                }
            }

            #endregion
        } //end class      
    }
}
