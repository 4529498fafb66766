/*
 * A picture frame whose rectangle, in millimetres, is held in the inherited rectangle field. Draw
 * and Print both hand a rectangle to Paint, which fills the background, draws the image and draws
 * the border. The template file name and the bound-data file name are kept apart: the PicFileName
 * setter sets both, SetData changes only the displayed one, and ClearSetData copies the template
 * back. The image is read from disk on every paint and disposed right after drawing.
 */
using System;
using System.Drawing;
using System.IO;
using PrintPlatform.Common;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 图片框：显示PicFileName指定的图片，绑定数据时数据为图片文件路径。位置和大小以毫米为单位。
    /// </summary>
    public class DrawPicRect : DrawRgn
    {
        /// <summary>
        /// Never null: both the setter and SetData turn null into an empty string.
        /// </summary>
        private string picFileName = string.Empty;
        /// <summary>
        /// 模板中的图片文件名，清除绑定数据时恢复
        /// </summary>
        private string tplFileName = string.Empty;

        /// <summary>
        /// The default frame is 1 by 1 at the origin.
        /// </summary>
        public DrawPicRect()
            : this(0, 0, 1, 1)
        {
        }

        public DrawPicRect(int x, int y, int width, int height)
        {
            rectangle = new Rectangle(x, y, width, height);
            // These defaults centre the image both ways when PictureMode is Zoom.
            PictureMode = PictureMode.Normal;
            Align = Alignment.Mid;
            LineAlign = StringAlignment.Center;
            Initialize();
        }

        public string PicFileName
        {
            get { return picFileName; }
            set
            {
                picFileName = value ?? string.Empty;
                // Assigning the property also redefines the template name, so bound data should go
                // through SetData, or ClearSetData would not restore the template.
                tplFileName = picFileName;
            }
        }

        public PictureMode PictureMode { get; set; }

        public Alignment Align { get; set; }

        public StringAlignment LineAlign { get; set; }

        public Point ScrPoint
        {
            get { return new Point(rectangle.X, rectangle.Y); }
            set
            {
                rectangle.X = value.X;
                rectangle.Y = value.Y;
            }
        }

        public uint RectWidth
        {
            // A negative width makes Convert.ToUInt32 throw OverflowException; the setter likewise
            // throws for values above int.MaxValue.
            get { return Convert.ToUInt32(rectangle.Width); }
            set { rectangle.Width = Convert.ToInt32(value); }
        }

        public uint RectHeight
        {
            get { return Convert.ToUInt32(rectangle.Height); }
            set { rectangle.Height = Convert.ToInt32(value); }
        }

        public override DrawObject Clone(bool isSameUniqueID)
        {
            DrawPicRect pic = new DrawPicRect(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
            // The fields are copied directly because the PicFileName setter would overwrite
            // tplFileName with the bound name.
            pic.picFileName = picFileName;
            pic.tplFileName = tplFileName;
            pic.PictureMode = PictureMode;
            pic.Align = Align;
            pic.LineAlign = LineAlign;
            FillDrawObjectFields(pic, isSameUniqueID);
            return pic;
        }

        /// <summary>
        /// Only display settings are copied, not file names; the base call copies the shared
        /// attributes.
        /// </summary>
        public override void CopyAttribute(DrawObject dro)
        {
            DrawPicRect pic = dro as DrawPicRect;
            if (pic != null)
            {
                PictureMode = pic.PictureMode;
                Align = pic.Align;
                LineAlign = pic.LineAlign;
            }
            base.CopyAttribute(dro);
        }

        public override void Draw(Graphics g)
        {
            // Design-time drawing uses the rectangle as returned by
            // DrawTextRect.GetNormalizedRectangle, and passing true makes Paint always draw the
            // border.
            Rectangle rect = DrawTextRect.GetNormalizedRectangle(Rectangle);
            Paint(g, rect, true);
        }

        public override void Print(Graphics g)
        {
            if (!IsPrint)
            {
                return;
            }
            int dpiX = Convert.ToInt32(g.DpiX);
            int dpiY = Convert.ToInt32(g.DpiY);
            // X, Y, Width and Height are each converted separately, with the horizontal DPI for X
            // and Width and the vertical DPI for Y and Height.
            Rectangle rect = new Rectangle(UnitChange.MmToPrintPixel(dpiX, rectangle.X), UnitChange.MmToPrintPixel(dpiY, rectangle.Y),
                UnitChange.MmToPrintPixel(dpiX, rectangle.Width), UnitChange.MmToPrintPixel(dpiY, rectangle.Height));
            Paint(g, rect, false);
        }

        private void Paint(Graphics g, Rectangle rect, bool isDesign)
        {
            using (Brush brush = new SolidBrush(BackColor))
            {
                g.FillRectangle(brush, rect);
            }

            // A missing or unreadable file yields null, so only the background and border are
            // painted.
            Image image = LoadImage(picFileName);
            if (image != null)
            {
                // The bitmap is a fresh copy, so it is disposed as soon as it has been drawn.
                using (image)
                {
                    g.DrawImage(image, GetImageRect(image, rect));
                }
            }

            // 设计时总画出框线，便于定位
            if (IsPrintBorderLine || isDesign)
            {
                using (Pen pen = new Pen(BorderLineColor, BorderLineWidth))
                {
                    pen.DashStyle = BorderLineStyle;
                    g.DrawRectangle(pen, rect);
                }
            }
        }

        private Rectangle GetImageRect(Image image, Rectangle rect)
        {
            // Normal mode, or an image with no size, stretches the image to fill the whole frame.
            if (PictureMode != PictureMode.Zoom || image.Width <= 0 || image.Height <= 0)
            {
                return rect;
            }
            // Example: frame 100x50 and image 200x200 give scale min(0.5, 0.25) = 0.25, so the
            // image is 50x50; Mid adds (100-50)/2 = 25 to x, and Center adds 0 to y.
            float scale = Math.Min((float)rect.Width / image.Width, (float)rect.Height / image.Height);
            int width = (int)(image.Width * scale);
            int height = (int)(image.Height * scale);
            int x = rect.X;
            int y = rect.Y;
            // Any alignment other than Mid or Right keeps the left edge, and any LineAlign other
            // than Center or Far keeps the top edge.
            if (Align == Alignment.Mid) x += (rect.Width - width) / 2;
            else if (Align == Alignment.Right) x += rect.Width - width;
            if (LineAlign == StringAlignment.Center) y += (rect.Height - height) / 2;
            else if (LineAlign == StringAlignment.Far) y += rect.Height - height;
            return new Rectangle(x, y, width, height);
        }

        /// <summary>
        /// 图片读入内存后再使用，不占用文件；文件不存在或不是图片时返回null
        /// </summary>
        private static Image LoadImage(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return null;
            }
            try
            {
                // Image.FromStream needs its stream open for the image's lifetime, so the image is
                // copied into a new Bitmap that stays valid after the stream and decoded image are
                // disposed.
                using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(fileName)))
                using (Image image = Image.FromStream(stream))
                {
                    return new Bitmap(image);
                }
            }
            catch (Exception e)
            {
                // Any read or decode failure is logged and treated as having no picture.
                ExceptionLog.WriteToLogFile(e);
                return null;
            }
        }

        public override void SetData(string value)
        {
            // Only the displayed name changes; tplFileName keeps the template value for
            // ClearSetData.
            picFileName = value ?? string.Empty;
            hasSetData = true;
        }

        public override bool HasSetData()
        {
            return hasSetData;
        }

        public override void ClearSetData()
        {
            // The template name is restored even when it is empty.
            picFileName = tplFileName;
            hasSetData = false;
        }

        public override bool IntersectsWith(Rectangle rect)
        {
            return Rectangle.IntersectsWith(rect);
        }

        public override int LeftX()
        {
            return rectangle.X;
        }

        public override int RightX()
        {
            return rectangle.X + rectangle.Width;
        }

        public override int TopY()
        {
            return rectangle.Y;
        }

        public override int BottomY()
        {
            return rectangle.Y + rectangle.Height;
        }

        public override int Width()
        {
            return rectangle.Width;
        }

        public override int Height()
        {
            return rectangle.Height;
        }

        public override void SetWidth(int width)
        {
            rectangle.Width = width;
        }

        public override void SetHeight(int height)
        {
            rectangle.Height = height;
        }
    }
}
