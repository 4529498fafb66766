/*
 * Draws theme images and simple shapes with GDI+. Named images are looked up through
 * ThemeManager.Instance.ImageTable, and most string overloads pass the resulting Image to a
 * matching Image overload that does the layout; a name that yields null draws nothing. Slice
 * layouts draw end pieces at natural size and stretch middle pieces over the rest of the bounds,
 * reading one column or row fewer from each stretched source. Other helpers build rounded
 * GraphicsPath outlines, paint two-pixel separator lines, and paint onto an existing Image in
 * place, returning that same object. Every method that takes a Graphics returns with no effect
 * when it is null.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.PublicControls
{
    public sealed class DrawHelper
    {
        /// <summary>
        /// Private so the class cannot be instantiated; every member is static.
        /// </summary>
        private DrawHelper()
        {
        }

        /// <summary>
        /// Draws imgFront onto imgBack in place and returns the same imgBack object, so the
        /// caller's image is changed. A null imgFront returns imgBack untouched, even when imgBack
        /// is null, and a null imgBack returns null. Graphics.FromImage throws if imgBack has an
        /// indexed pixel format.
        /// </summary>
        public static Image ComposeImage(Image imgBack, Image imgFront, ContentAlignment ca)
        {
            if (imgFront == null)
            {
                return imgBack;

            }
            if (imgBack == null)
            {
                return null;
            }

            using (Graphics g = Graphics.FromImage(imgBack))
            {
                // The whole back image is the area in which imgFront is aligned.
                Rectangle clientrect = new Rectangle(0, 0, imgBack.Width, imgBack.Height);

                // 在指定Front位置，画指定Front
                Rectangle imgRect = ContentAlignmentHelper.GetImageRectangle(
                                                                                clientrect,       // 待画区域
                                                                                imgFront.Size,   // 图片大小
                                                                                ca
                                                                             );
                
                // The source rectangle takes imgRect's size from imgFront's top-left corner, so
                // the front image is copied pixel for pixel when imgRect matches imgFront.Size; a
                // smaller imgRect crops its right and bottom.
                g.DrawImage(imgFront, imgRect, new Rectangle(0, 0, imgRect.Width, imgRect.Height), GraphicsUnit.Pixel);
            }

            return imgBack;
        }

        /// <summary>
        /// Builds a closed, clockwise outline of rect in which each corner named in corners gets a
        /// quarter-circle and every other corner stays square. Example: rect (0,0,100,40), radius
        /// 5, NorthEast only: arcDiameter is 10, the top edge runs from x 0 to 90, and the arc in
        /// the 10×10 square at (90,0) runs from (95,0) to (100,5). GraphicsPath bridges the
        /// straight gaps from x 90 and down to y 10, so the visible corner radius is 5.
        /// </summary>
        public static GraphicsPath RoundRectangle(Rectangle rect, int radius, Corners corners)
        {
            GraphicsPath path = new GraphicsPath();
            // checked makes a radius above int.MaxValue / 2 throw OverflowException instead of
            // wrapping to a negative diameter.
            int arcDiameter = checked(radius * 2);
            // Each corner's value is the full diameter or 0; a 0 shortens neither adjacent edge
            // and skips that corner's AddArc, leaving a square corner.
            int topLeftArc = (corners & Corners.NorthWest) == Corners.NorthWest ? arcDiameter : 0;
            int topRightArc = (corners & Corners.NorthEast) == Corners.NorthEast ? arcDiameter : 0;
            int bottomRightArc = (corners & Corners.SouthEast) == Corners.SouthEast ? arcDiameter : 0;
            int bottomLeftArc = (corners & Corners.SouthWest) == Corners.SouthWest ? arcDiameter : 0;

            // Edges and arcs are added in the order top, right, bottom, left, each arc sweeping 90
            // degrees clockwise from the side it follows, so the figure is one continuous outline.
            path.AddLine(rect.Left + topLeftArc, rect.Top, rect.Right - topRightArc, rect.Top);
            if (topRightArc > 0)
            {
                path.AddArc(Rectangle.FromLTRB(rect.Right - topRightArc, rect.Top, rect.Right, rect.Top + topRightArc), -90, 90);
            }

            path.AddLine(rect.Right, rect.Top + topRightArc, rect.Right, rect.Bottom - bottomRightArc);
            if (bottomRightArc > 0)
            {
                path.AddArc(Rectangle.FromLTRB(rect.Right - bottomRightArc, rect.Bottom - bottomRightArc, rect.Right, rect.Bottom), 0, 90);
            }

            path.AddLine(rect.Right - bottomRightArc, rect.Bottom, rect.Left + bottomLeftArc, rect.Bottom);
            if (bottomLeftArc > 0)
            {
                path.AddArc(Rectangle.FromLTRB(rect.Left, rect.Bottom - bottomLeftArc, rect.Left + bottomLeftArc, rect.Bottom), 90, 90);
            }

            path.AddLine(rect.Left, rect.Bottom - bottomLeftArc, rect.Left, rect.Top + topLeftArc);
            if (topLeftArc > 0)
            {
                path.AddArc(Rectangle.FromLTRB(rect.Left, rect.Top, rect.Left + topLeftArc, rect.Top + topLeftArc), 180, 90);
            }

            // Joins the end of the top-left arc, or of the left edge, back to the start of the top
            // edge.
            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Builds an open tab outline: convex top corners of the given radius, sides at Left +
        /// radius and Right - radius, and bottom corners that flare outward in concave
        /// quarter-circles to meet rect.Bottom at full width. Example: rect (0,0,60,20), radius 4:
        /// top edge at y 0 from x 8 to 52, sides at x 4 and 56 from y 4 to 16, bottom edge at y 20
        /// from x 60 to 0.
        /// </summary>
        public static GraphicsPath RoundCapRectangle(Rectangle rect, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            // GraphicsPath links each new segment to the end of the previous one, so the jump from
            // this arc's end at (Left, Bottom) to the next line's start at (Left + radius, Bottom
            // - radius) becomes a straight segment in the path.
            path.AddArc(new Rectangle(rect.Left - radius, rect.Bottom - 2 * radius, 2 * radius, 2 * radius), 0, 90);
            path.AddLine(new Point(rect.Left + radius, rect.Bottom - radius), new Point(rect.Left + radius, rect.Top + radius));
            path.AddArc(new Rectangle(rect.Left + radius, rect.Top, 2 * radius, 2 * radius), 180, 90);
            path.AddLine(new Point(rect.Left + 2 * radius, rect.Top), new Point(rect.Right - 2 * radius, rect.Top));
            path.AddArc(new Rectangle(rect.Right - 3 * radius, rect.Top, 2 * radius, 2 * radius), 270, 90);
            path.AddLine(new Point(rect.Right - radius, rect.Top + radius), new Point(rect.Right - radius, rect.Bottom - radius));
            path.AddArc(new Rectangle(rect.Right - radius, rect.Bottom - 2 * radius, 2 * radius, 2 * radius), 90, 90);
            path.AddLine(new Point(rect.Right, rect.Bottom), new Point(rect.Left, rect.Bottom));
            // No CloseFigure is called, so the figure stays open: FillPath closes it implicitly,
            // while DrawPath leaves the bottom-left end unjoined.
            return path;
        }

        /// <summary>
        /// Same as the imgExtend overload with imgExtend 0.
        /// </summary>
        public static void DrawImage(Graphics graphics, string strImg, Rectangle bounds, ContentAlignment ca)
        {
            if (graphics == null)
            {
                return;
            }
            DrawHelper.DrawImage(graphics, strImg, bounds, ca, 0);
        }

        public static void DrawImage(Graphics graphics, string strImg, Rectangle bounds, ContentAlignment ca, int imgExtend)
        {
            if (graphics == null)
            {
                return;
            }

            // A name that yields null draws nothing.
            Image image = ThemeManager.Instance.ImageTable.GetImage(strImg);
            if (image != null)
            {
                DrawHelper.DrawImage(graphics, image, bounds, ca, imgExtend);
            }
        }

        public static void DrawImage(Graphics graphics, Image img, Rectangle bounds, ContentAlignment ca)
        {
            if (graphics == null)
            {
                return;
            }
            DrawHelper.DrawImage(graphics, img, bounds, ca, 0);
        }

        /// <summary>
        /// Places img within bounds by ContentAlignmentHelper.GetImageRectangle, then draws the
        /// image's area, grown by imgExtend on every side, into that rectangle.
        /// </summary>
        public static void DrawImage(Graphics graphics, Image img, Rectangle bounds, ContentAlignment ca, int imgExtend)
        {
            if (graphics == null)
            {
                return;
            }

            if (img != null)
            {
                Rectangle rc = ContentAlignmentHelper.GetImageRectangle(bounds, img.Size, ca);

                Rectangle imgRect = new Rectangle(0, 0, img.Width, img.Height);
                // Inflate moves each edge outward by imgExtend: a 16×16 image with imgExtend 2
                // reads (-2,-2,20,20), squeezing the image and a 2-pixel band outside it into rc;
                // imgExtend -1 reads (1,1,14,14), trimming a 1-pixel border and stretching the
                // rest.
                imgRect.Inflate(imgExtend, imgExtend);

                graphics.DrawImage(img, rc, imgRect, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Defaults clipEdge to true.
        /// </summary>
        public static void DrawImageScale(Graphics graphics, string strImg, Rectangle bounds)
        {
            if (graphics == null)
            {
                return;
            }
            DrawHelper.DrawImageScale(graphics, strImg, bounds, true);
        }

        public static void DrawImageScale(Graphics graphics, string strImg, Rectangle bounds, bool clipEdge)
        {
            if (graphics == null)
            {
                return;
            }

            Image img = ThemeManager.Instance.ImageTable.GetImage(strImg);
            if (img != null)
            {
                DrawHelper.DrawImageScale(graphics, img, bounds, clipEdge);
            }
        }

        public static void DrawImageScale(Graphics graphics, Image img, Rectangle bounds)
        {
            if (graphics == null)
            {
                return;
            }
            DrawHelper.DrawImageScale(graphics, img, bounds, true);
        }

        /// <summary>
        /// Stretches the image over all of bounds. With clipEdge the source drops its last column
        /// and row, so a 16×16 image is sampled as 15×15 before stretching; an image 1 pixel wide
        /// or high then gives an empty source.
        /// </summary>
        public static void DrawImageScale(Graphics graphics, Image img, Rectangle bounds, bool clipEdge)
        {
            if (graphics == null)
            {
                return;
            }

            if (img != null)
            {
                graphics.DrawImage(img, bounds, new Rectangle(0, 0, img.Width - (clipEdge ? 1 : 0), img.Height - (clipEdge ? 1 : 0)), GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Stretches the image to bounds.Width but keeps its own height, so bounds.Height is not
        /// used; the last source column is left out.
        /// </summary>
        public static void DrawHorizontalScale(Graphics graphics, string strImg, Rectangle bounds)
        {
            if (graphics == null)
            {
                return;
            }

            Image img = ThemeManager.Instance.ImageTable.GetImage(strImg);
            if (img != null)
            {
                Rectangle rcDraw = new Rectangle(bounds.Left, bounds.Top, bounds.Width, img.Height);
                graphics.DrawImage(img, rcDraw, new Rectangle(0, 0, img.Width - 1, img.Height), GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Draws img1 stretched over the left part of bounds and img2 unscaled against the right
        /// edge. Example: bounds width 100 and img2 8 wide give img1 92 pixels from bounds.Left and
        /// put img2 at bounds.Right - 8. If bounds is no wider than img2, or img1 has zero height,
        /// neither image is drawn.
        /// </summary>
        public static void Draw2CombinationLeftScale(Graphics graphics, string strImg1, string strImg2, Rectangle bounds)
        {
            if (graphics == null)
            {
                return;
            }

            Image img1 = ThemeManager.Instance.ImageTable.GetImage(strImg1);
            Image img2 = ThemeManager.Instance.ImageTable.GetImage(strImg2);

            if (img1 != null && img2 != null)
            {
                Rectangle rcDraw1 = new Rectangle(bounds.Left, bounds.Top, bounds.Width - img2.Width, img1.Height);
                Rectangle rcDraw2 = new Rectangle(bounds.Right - img2.Width, bounds.Top, img2.Width, img2.Height);

                if (rcDraw1.Width > 0 && rcDraw1.Height > 0)
                {
                    graphics.DrawImage(img1, rcDraw1, new Rectangle(0, 0, img1.Width - 1, img1.Height), GraphicsUnit.Pixel);
                    // rcDraw2 has img2's own size, so this draw copies img2 without scaling.
                    graphics.DrawImage(img2, rcDraw2);
                }
            }
        }

        /// <summary>
        /// Looks up both names and draws only when both are found.
        /// </summary>
        public static void Draw2CombinationRightScale(Graphics graphics, string strImg1, string strImg2, Rectangle bounds)
        {
            if (graphics == null)
            {
                return;
            }

            Image img1 = ThemeManager.Instance.ImageTable.GetImage(strImg1);
            Image img2 = ThemeManager.Instance.ImageTable.GetImage(strImg2);

            if (img1 != null && img2 != null)
            {
                DrawHelper.Draw2CombinationRightScale(graphics, img1, img2, bounds);
            }
        }

        /// <summary>
        /// Mirror of the left-scale layout: img1 unscaled at bounds.Left and img2 stretched over
        /// the remaining width, read without its last column. Example: bounds width 100 and img1 12
        /// wide leave 88 pixels for img2 from bounds.Left + 12. Whether anything is drawn depends
        /// only on img1 having positive width and height.
        /// </summary>
        public static void Draw2CombinationRightScale(Graphics graphics, Image img1, Image img2, Rectangle bounds)
        {
            if (graphics == null)
            {
                return;
            }

            if (img1 != null && img2 != null)
            {
                Rectangle rcDraw1 = new Rectangle(bounds.Left, bounds.Top, img1.Width, img1.Height);
                Rectangle rcDraw2 = new Rectangle(bounds.Left + img1.Width, bounds.Top, bounds.Width - img1.Width, img2.Height);

                if (rcDraw1.Width > 0 && rcDraw1.Height > 0)
                {
                    graphics.DrawImage(img1, rcDraw1);
                    graphics.DrawImage(img2, rcDraw2, new Rectangle(0, 0, img2.Width - 1, img2.Height), GraphicsUnit.Pixel);
                }
            }
        }

        /// <summary>
        /// Lookup results go through unchecked, nulls included; the Image overload draws nothing
        /// unless all three are present.
        /// </summary>
        public static void Draw3Combination(Graphics graphics, string strImg1, string strImg2, string strImg3, Rectangle bounds)
        {
            if (graphics == null)
            {
                return;
            }

            Image img1 = ThemeManager.Instance.ImageTable.GetImage(strImg1);
            Image img2 = ThemeManager.Instance.ImageTable.GetImage(strImg2);
            Image img3 = ThemeManager.Instance.ImageTable.GetImage(strImg3);

            DrawHelper.Draw3Combination(graphics, img1, img2, img3, bounds);
        }

        /// <summary>
        /// Three-slice horizontal layout: end caps unscaled and the middle piece stretched between
        /// them. w2 is the width left for the middle piece.
        /// </summary>
        public static void Draw3Combination(Graphics graphics, Image img1, Image img2, Image img3, Rectangle bounds)
        {
            if (graphics == null)
            {
                return;
            }

            if (img1 != null && img2 != null && img3 != null)
            {
                int w2 = bounds.Width - img1.Width - img3.Width;

                // With room, for example bounds width 100 and caps 10 and 12 wide, img2 is
                // stretched over 78 pixels starting at bounds.Left + 10.
                if (w2 > 0)
                {
                    Rectangle rcDraw1 = new Rectangle(bounds.Left, bounds.Top, img1.Width, img1.Height);
                    Rectangle rcDraw2 = new Rectangle(bounds.Left + img1.Width, bounds.Top, bounds.Width - img1.Width - img3.Width, img2.Height);
                    Rectangle rcDraw3 = new Rectangle(bounds.Right - img3.Width, bounds.Top, img3.Width, img3.Height);

                    graphics.DrawImage(img1, rcDraw1);
                    graphics.DrawImage(img2, rcDraw2, new Rectangle(0, 0, img2.Width - 1, img2.Height), GraphicsUnit.Pixel);
                    graphics.DrawImage(img3, rcDraw3);
                }
                else
                {
                    // Without room (w2 of 0 or less) img2 is dropped and the two caps share
                    // bounds: width 15 gives w1 7 and w3 8, the odd pixel going to the right.
                    int w1 = bounds.Width / 2;
                    int w3 = bounds.Width - w1;
                    Rectangle rcDraw1 = new Rectangle(bounds.Left, bounds.Top, w1, img1.Height);
                    Rectangle rcDraw3 = new Rectangle(bounds.Right - w3, bounds.Top, w3, img3.Height);
                    // Both caps are drawn unscaled: the left one keeps img1's first w1 columns and
                    // the right one keeps img3's last w3 columns, starting at column img3.Width -
                    // w3 (2 for a 10-wide img3 and w3 8), so each outer edge stays intact.
                    graphics.DrawImage(img1, rcDraw1, new Rectangle(0, 0, w1, img1.Height), GraphicsUnit.Pixel);
                    graphics.DrawImage(img3, rcDraw3, new Rectangle(img3.Width - w3, 0, w3, img3.Height), GraphicsUnit.Pixel);
                }
            }
        }

        /// <summary>
        /// Looks up all nine theme images and draws only when every one is found.
        /// </summary>
        public static void Draw9Combination(Graphics graphics,
                                            string strImg1, string strImg2, string strImg3,
                                            string strImg4, string strImg5, string strImg6,
                                            string strImg7, string strImg8, string strImg9,
                                            Rectangle bounds
                                           )
        {
            if (graphics == null)
            {
                return;
            }

            Image titleBar1 = ThemeManager.Instance.ImageTable.GetImage(strImg1);
            Image titleBar2 = ThemeManager.Instance.ImageTable.GetImage(strImg2);
            Image titleBar3 = ThemeManager.Instance.ImageTable.GetImage(strImg3);
            Image plate4 = ThemeManager.Instance.ImageTable.GetImage(strImg4);
            Image plate5 = ThemeManager.Instance.ImageTable.GetImage(strImg5);
            Image plate6 = ThemeManager.Instance.ImageTable.GetImage(strImg6);
            Image plate7 = ThemeManager.Instance.ImageTable.GetImage(strImg7);
            Image plate8 = ThemeManager.Instance.ImageTable.GetImage(strImg8);
            Image plate9 = ThemeManager.Instance.ImageTable.GetImage(strImg9);

            if (titleBar1 != null &&
                titleBar2 != null &&
                titleBar3 != null &&
                plate4 != null &&
                plate5 != null &&
                plate6 != null &&
                plate7 != null &&
                plate8 != null &&
                plate9 != null
               )
            {
                DrawHelper.Draw9Combination(graphics, titleBar1, titleBar2, titleBar3, plate4, plate5, plate6, plate7, plate8, plate9, bounds);
            }
        }

        /// <summary>
        /// Nine-slice layout in three rows: corners unscaled, top and bottom edges stretched
        /// horizontally, side edges stretched vertically and the centre stretched both ways. Each
        /// side column's height is bounds.Height minus the heights of its own top and bottom
        /// pieces. Example: bounds 200×100, titleBar1 30 high and plate7 10 high give plate4 a span
        /// 60 high starting 30 below bounds.Top.
        /// </summary>
        public static void Draw9Combination(Graphics graphics,
                                            Image titleBar1, Image titleBar2, Image titleBar3,
                                            Image plate4, Image plate5, Image plate6,
                                            Image plate7, Image plate8, Image plate9,
                                            Rectangle bounds
                                           )
        {
            if (graphics == null)
            {
                return;
            }

            if (titleBar1 != null &&
                titleBar2 != null &&
                titleBar3 != null &&
                plate4 != null &&
                plate5 != null &&
                plate6 != null &&
                plate7 != null &&
                plate8 != null &&
                plate9 != null
               )
            {
                Rectangle rcDraw1 = new Rectangle(bounds.Left, bounds.Top, titleBar1.Width, titleBar1.Height);
                Rectangle rcDraw2 = new Rectangle(bounds.Left + titleBar1.Width, bounds.Top, bounds.Width - titleBar1.Width - titleBar3.Width, titleBar2.Height);
                Rectangle rcDraw3 = new Rectangle(bounds.Right - titleBar3.Width, bounds.Top, titleBar3.Width, titleBar3.Height);

                Rectangle rcDraw4 = new Rectangle(bounds.Left, bounds.Top + titleBar1.Height, plate4.Width, bounds.Height - titleBar1.Height - plate7.Height);
                Rectangle rcDraw5 = new Rectangle(bounds.Left + plate4.Width, bounds.Top + titleBar1.Height, bounds.Width - plate4.Width - plate6.Width, bounds.Height - titleBar2.Height - plate8.Height);
                Rectangle rcDraw6 = new Rectangle(bounds.Right - plate6.Width, bounds.Top + titleBar3.Height, plate6.Width, bounds.Height - titleBar3.Height - plate9.Height);

                Rectangle rcDraw7 = new Rectangle(bounds.Left, bounds.Bottom - plate7.Height, plate7.Width, plate7.Height);
                Rectangle rcDraw8 = new Rectangle(bounds.Left + plate7.Width, bounds.Bottom - plate8.Height, bounds.Width - plate7.Width - plate9.Width, plate8.Height);
                Rectangle rcDraw9 = new Rectangle(bounds.Right - plate9.Width, bounds.Bottom - plate9.Height, plate9.Width, plate9.Height);

                graphics.DrawImage(titleBar1, rcDraw1);
                // Stretched pieces read one column fewer if stretched sideways, one row fewer if
                // stretched vertically, and the centre both.
                graphics.DrawImage(titleBar2, rcDraw2, new Rectangle(0, 0, titleBar2.Width - 1, titleBar2.Height), GraphicsUnit.Pixel);
                graphics.DrawImage(titleBar3, rcDraw3);

                graphics.DrawImage(plate4, rcDraw4, new Rectangle(0, 0, plate4.Width, plate4.Height - 1), GraphicsUnit.Pixel);
                graphics.DrawImage(plate5, rcDraw5, new Rectangle(0, 0, plate5.Width - 1, plate5.Height - 1), GraphicsUnit.Pixel);
                graphics.DrawImage(plate6, rcDraw6, new Rectangle(0, 0, plate6.Width, plate6.Height - 1), GraphicsUnit.Pixel);

                graphics.DrawImage(plate7, rcDraw7);
                graphics.DrawImage(plate8, rcDraw8, new Rectangle(0, 0, plate8.Width - 1, plate8.Height), GraphicsUnit.Pixel);
                graphics.DrawImage(plate9, rcDraw9);
            }
        }

        /// <summary>
        /// Draws two adjacent 1-pixel horizontal lines from x1 to x2, color1 at ystart and color2
        /// at ystart + 1, reusing one Pen by changing its Color. checked makes a ystart of
        /// int.MaxValue throw OverflowException.
        /// </summary>
        public static void DrawHSepLine(Graphics graphics, int x1, int x2, int ystart, Color color1, Color color2)
        {
            if (graphics != null)
            {
                using (Pen pen = new Pen(color1))
                {
                    graphics.DrawLine(pen, x1, ystart, x2, ystart);
                    ystart = checked(ystart + 1);
                    pen.Color = color2;
                    graphics.DrawLine(pen, x1, ystart, x2, ystart);
                }
            }
        }

        /// <summary>
        /// Vertical counterpart: color1 at column xstart and color2 at xstart + 1, both from y1 to
        /// y2.
        /// </summary>
        public static void DrawVSepLine(Graphics graphics, int y1, int y2, int xstart, Color color1, Color color2)
        {
            if (graphics != null)
            {
                using (Pen pen = new Pen(color1))
                {
                    graphics.DrawLine(pen, xstart, y1, xstart, y2);
                    xstart = checked(xstart + 1);
                    pen.Color = color2;
                    graphics.DrawLine(pen, xstart, y1, xstart, y2);
                }
            }
        }

        /// <summary>
        /// Fills colorRect on motherImg in place and returns that same object; a null motherImg
        /// comes back as null with nothing drawn.
        /// </summary>
        public static Image GetCombinationImage(Image motherImg, Rectangle colorRect, Color color)
        {
            if (motherImg != null)
            {
                using (Graphics g = Graphics.FromImage(motherImg))
                {
                    using (SolidBrush br = new SolidBrush(color))
                    {
                        g.FillRectangle(br, colorRect);
                    }
                }
            }

            return motherImg;
        }

        /// <summary>
        /// Fills colorRect, then draws all of childImg scaled into childRect over the fill, so the
        /// child stays on top of the colour; a null childImg leaves only the fill.
        /// </summary>
        public static Image GetCombinationImage(Image motherImg, Rectangle colorRect, Color color, Rectangle childRect, Image childImg)
        {
            if (motherImg != null)
            {
                using (Graphics g = Graphics.FromImage(motherImg))
                {
                    using (SolidBrush br = new SolidBrush(color))
                    {
                        g.FillRectangle(br, colorRect);
                    }

                    if (childImg != null)
                    {
                        g.DrawImage(childImg, childRect, new Rectangle(0, 0, childImg.Width, childImg.Height), GraphicsUnit.Pixel);
                    }
                }
            }

            return motherImg;
        }
    }
}
