/*
 * Picture box that can be printed through IPrint. Draw renders the current Image into an
 * off-screen bitmap the size of the control, placing it by SizeMode the way the control shows it.
 * It then hands that bitmap to the ILogicGraphics target, scaled into the requested rectangle. The
 * identifier and flag properties are plain settings, and SetDrawData ignores its argument because
 * the printed content comes only from Image.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 用于在控件上显示图片
    /// MRPictureBox.Image仍然需要自应用程序代码分配，通过直接设置属性。
    /// 或者，MRPictureBox可以被用来收集通过数据绑定Image属性，
    ///  数据接收到通过微软平台的标准元件数据绑定机制机制。
    /// </summary>
    [ToolboxItem(true)]
    public class MRPictureBox : PictureBox, IPrint
    {
        [DefaultValue("")]
        public string Identifier { get; set; }

        [DefaultValue("")]
        public string PrintId { get; set; }

        /// <summary>
        /// 表明该数据是否已产生过实际的打印内容
        /// </summary>
        [DefaultValue(false)]
        public bool HasSetData { get; set; }

        /// <summary>
        /// 表明打印时该数据是否需要分页重复打印
        /// </summary>
        [DefaultValue(true)]
        public bool PageRepeatPrint { get; set; }

        /// <summary>
        /// 是否打印边框
        /// </summary>
        [DefaultValue(false)]
        public bool IsPrintBorderLine { get; set; }


        /// <summary>
        /// PictureBox的区域
        /// </summary>
        public virtual Rectangle Rect
        {
            // Bounds is the control's position and size in its parent's client coordinates.
            get { return this.Bounds; }
        }

        /// <summary>
        /// 计算打印数据。
        /// ==> [public]
        /// </summary>
        public virtual void Draw(ILogicGraphics gphs, Rectangle rect)
        {
            // A missing target or an empty or negative rectangle skips printing entirely.
            if (gphs != null && rect.Width > 0 && rect.Height > 0)
            {
                using (var bmp = new Bitmap(this.Width, this.Height))
                {
                    using (var g = Graphics.FromImage(bmp))
                    {
                        // Areas the image does not cover stay transparent in the printed result.
                        g.Clear(Color.Transparent);

                        Image itemImage = this.Image;
                        // With no image, or one with a zero dimension, the blank transparent
                        // bitmap is still printed.
                        if (itemImage != null && itemImage.Width > 0 && itemImage.Height > 0)
                        {
                            Rectangle imgRect = Rectangle.Empty;
                            Rectangle srcRect = new Rectangle(0, 0, itemImage.Width, itemImage.Height);

                            switch (this.SizeMode)
                            {
                                case PictureBoxSizeMode.Normal:
                                case PictureBoxSizeMode.AutoSize:
                                    // The image is drawn at its natural size from the top-left
                                    // corner, and any part beyond the control's size is clipped by
                                    // the bitmap edge.
                                    imgRect = new Rectangle(0, 0, itemImage.Width, itemImage.Height);
                                    break;

                                case PictureBoxSizeMode.CenterImage:

                                    // When the image is larger than the control, the offsets go
                                    // negative and the image is cropped evenly on both sides.
                                    imgRect = new Rectangle(
                                        (this.Width - itemImage.Width) / 2,
                                        (this.Height - itemImage.Height) / 2,
                                        itemImage.Width,
                                        itemImage.Height
                                    );
                                    break;

                                case PictureBoxSizeMode.StretchImage:

                                    imgRect = new Rectangle(0, 0, this.Width, this.Height);
                                    break;


                                case PictureBoxSizeMode.Zoom:

                                    // The image first fits the control's height, then falls back
                                    // to its width. Example: control 200x100, image 400x100,
                                    // aspect 4, wm 400 > 200, so wm 200 and hm 50, giving
                                    // rectangle (0,25,200,50).
                                    float imgAspect = (float)itemImage.Width / (float)itemImage.Height;
                                    int wm = (int)(imgAspect * this.Height);   // zoom width
                                    int hm = this.Height;                      // zoom height

                                    if (wm > this.Width)
                                    {
                                        wm = this.Width;
                                        hm = (int)(this.Width / imgAspect);
                                    }
                                    imgRect = new Rectangle(
                                        (this.Width - wm) / 2,
                                        (this.Height - hm) / 2,
                                        wm,
                                        hm);
                                    break;
                            }

                            // srcRect covers the whole image, so all of it is scaled into imgRect.
                            g.DrawImage(itemImage, imgRect, srcRect, GraphicsUnit.Pixel);
                        }

                        // The bitmap is at control size, so it is scaled from the control's size
                        // into rect.
                        gphs.DrawImage(bmp, rect, GraphicsUnit.Pixel);
                    }
                }
            }
        }

        public void SetDrawData(object data)
        {
            // this(image) can't set data
        }
    }
}
