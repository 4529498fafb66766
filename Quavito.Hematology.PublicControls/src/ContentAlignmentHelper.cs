/*
 * Maps a System.Drawing ContentAlignment or HorizontalAlignment value onto drawing positions for
 * owner-drawn controls. The two GetImageRectangle overloads place an image of a given size at one
 * of nine anchor positions and return its bounds. One overload measures against a control's full
 * size and padding, the other against an already computed content rectangle. The
 * SetStringFormatAlign overloads write the same choice into a StringFormat, so text drawn with
 * Graphics.DrawString lands at the matching anchor. Every member is static and keeps no state, so
 * callers can use them in any order from paint code.
 */
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Provide several method to calculate the content area.
    /// </summary>
    public sealed class ContentAlignmentHelper
    {
        /// <summary>
        /// The private constructor keeps the class from being instantiated, since every member is
        /// static.
        /// </summary>
        private ContentAlignmentHelper()
        {
        }

        /// <summary>
        /// Get the image display rectangle.
        /// </summary>
        /// <param name="padding">the padding information</param>
        /// <param name="ctrlSize">the control size</param>
        /// <param name="imgSize">the image size</param>
        /// <param name="ca">the align flag</param>
        /// <returns>the image's display rectangle.</returns>
        public static Rectangle GetImageRectangle(Padding padding,
            Size ctrlSize, Size imgSize, ContentAlignment ca)
        {
            Contract.Requires(ctrlSize != null);
            Contract.Requires(imgSize != null);
            // Three columns and three rows are computed up front, and the switch only picks one
            // pair of them. Left alignments use x = 0, and only padding.Right, padding.Top and
            // padding.Bottom enter the offsets. Example with ctrlSize 100x40, imgSize 16x16 and
            // padding Right 4, Top 2, Bottom 2: left2 = 100 - 16 - 4 + 2 = 82, left3 = 84 / 2 - 1
            // = 41, top1 = 1, top2 = 40 - 16 - 2 + 3 = 25, top3 = 24 / 2 = 12.
            int left1 = 0;
            int left2 = ctrlSize.Width - imgSize.Width - padding.Right + 2;
            int left3 = (ctrlSize.Width - imgSize.Width) / 2 - 1;

            int top1 = padding.Top - 1;
            int top2 = ctrlSize.Height - imgSize.Height - padding.Bottom + 3;
            // Integer division truncates, so an odd leftover pixel goes below or right of the
            // image. An image larger than the control gives a negative offset, e.g. (10 - 16) / 2
            // = -3.
            int top3 = (ctrlSize.Height - imgSize.Height) / 2;

            switch (ca)
            {
                case ContentAlignment.BottomCenter:
                    return new Rectangle(new Point(left3, top2), imgSize);
                case ContentAlignment.BottomLeft:
                    return new Rectangle(new Point(left1, top2), imgSize);
                case ContentAlignment.BottomRight:
                    return new Rectangle(new Point(left2, top2), imgSize);
                case ContentAlignment.MiddleCenter:
                    return new Rectangle(new Point(left3, top3), imgSize);
                case ContentAlignment.MiddleLeft:
                    return new Rectangle(new Point(left1, top3), imgSize);
                case ContentAlignment.MiddleRight:
                    return new Rectangle(new Point(left2, top3), imgSize);
                case ContentAlignment.TopCenter:
                    return new Rectangle(new Point(left3, top1), imgSize);
                case ContentAlignment.TopLeft:
                    return new Rectangle(new Point(left1, top1), imgSize);
                case ContentAlignment.TopRight:
                    return new Rectangle(new Point(left2, top1), imgSize);
                // Any value outside the nine named alignments, such as a combined flag value,
                // falls back to MiddleLeft here. The rectangle-based overload falls back to
                // MiddleCenter instead.
                default:
                    return new Rectangle(new Point(left1, top3), imgSize);
            }
        }

        /// <summary>
        /// Get the image rectangle metioned in the given content rectangle.
        /// </summary>
        /// <param name="contentRect">the given content rectangle, in most situation,
        /// we will get the control content rectangle.</param>
        /// <param name="imgSize">the image size.</param>
        /// <param name="ca">the align flag.</param>
        /// <returns></returns>
        public static Rectangle GetImageRectangle(Rectangle contentRect,
            Size imgSize, ContentAlignment ca)
        {
            Contract.Requires(imgSize != null);
            // Positions are offsets from contentRect's own origin, so the result stays inside the
            // rectangle whenever the image fits. Example with contentRect (10, 20, 100, 40) and a
            // 16x16 image: left2 = 10 + 84 / 2 = 52, top2 = 20 + 24 / 2 = 32, right = 110 - 16 =
            // 94, bottom = 60 - 16 = 44.
            int left2 = contentRect.Left + (contentRect.Width - imgSize.Width) / 2;
            int top2 = contentRect.Top + (contentRect.Height - imgSize.Height) / 2;
            int right = contentRect.Right - imgSize.Width;
            int bottom = contentRect.Bottom - imgSize.Height;

            switch (ca)
            {
                case ContentAlignment.BottomCenter:
                    return new Rectangle(left2, bottom, imgSize.Width, imgSize.Height);
                case ContentAlignment.BottomLeft:
                    return new Rectangle(contentRect.Left, bottom, imgSize.Width, imgSize.Height);
                case ContentAlignment.BottomRight:
                    return new Rectangle(right, bottom, imgSize.Width, imgSize.Height);
                case ContentAlignment.MiddleCenter:
                    return new Rectangle(left2, top2, imgSize.Width, imgSize.Height);
                case ContentAlignment.MiddleLeft:
                    return new Rectangle(contentRect.Left, top2, imgSize.Width, imgSize.Height);
                case ContentAlignment.MiddleRight:
                    return new Rectangle(right, top2, imgSize.Width, imgSize.Height);
                case ContentAlignment.TopCenter:
                    return new Rectangle(left2, contentRect.Top, imgSize.Width, imgSize.Height);
                case ContentAlignment.TopLeft:
                    return new Rectangle(contentRect.Left, contentRect.Top, imgSize.Width, imgSize.Height);
                case ContentAlignment.TopRight:
                    return new Rectangle(right, contentRect.Top, imgSize.Width, imgSize.Height);
                // Unrecognized alignment values are centered on both axes.
                default:
                    return new Rectangle(left2, top2, imgSize.Width, imgSize.Height);
            }
        }

        /// <summary>
        /// set the string format alignment by content alignment.
        /// </summary>
        /// <param name="sf">the string format.</param>
        /// <param name="ca">the content align property.</param>
        public static void SetStringFormatAlign(StringFormat sf, ContentAlignment ca)
        {
            // A null StringFormat is ignored rather than raising an exception.
            if (sf == null)
            {
                return;
            }

            // Alignment sets the horizontal position and LineAlignment the vertical one. Near and
            // Far mean the start and end of the layout rectangle, so Left and Top map to Near, and
            // Right and Bottom map to Far.
            switch (ca)
            {
                case ContentAlignment.BottomCenter:
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomLeft:
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomRight:
                    sf.Alignment = StringAlignment.Far;
                    sf.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.MiddleCenter:
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleLeft:
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleRight:
                    sf.Alignment = StringAlignment.Far;
                    sf.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.TopCenter:
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopLeft:
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopRight:
                    sf.Alignment = StringAlignment.Far;
                    sf.LineAlignment = StringAlignment.Near;
                    break;
                // An unrecognized value leaves both properties as they were.
                default:
                    break;
            }
        }

        /// <summary>
        /// Set the Alignment property of StringFormat by horizontal aligement.
        /// </summary>
        /// <param name="sf">the string format got string alignment.</param>
        /// <param name="ha">the horizotnal alignment.</param>
        public static void SetStringFormatAlign(StringFormat sf, HorizontalAlignment ha)
        {
            if (sf == null)
            {
                return;
            }

            // Only Alignment is written, and LineAlignment keeps whatever the caller set. This
            // overload can therefore follow the ContentAlignment one to override just the
            // horizontal part.
            switch (ha)
            {
                case HorizontalAlignment.Left:
                    sf.Alignment = StringAlignment.Near;
                    break;
                case HorizontalAlignment.Center:
                    sf.Alignment = StringAlignment.Center;
                    break;
                case HorizontalAlignment.Right:
                    sf.Alignment = StringAlignment.Far;
                    break;
                // Unknown values leave Alignment unchanged.
                default:
                    break;
            }
        }
    }
}
