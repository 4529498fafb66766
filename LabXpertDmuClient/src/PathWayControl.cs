/*
 * Paints a fixed-height header strip: the Pathway image at its natural size on the left, a
 * stretched slice of that image filling any extra width, a caption from Text near the bottom, and
 * two title strings from ResManager inside a band near the top. All layout values are static pixel
 * offsets, so the result depends only on Width and the image's size. OnPaint does all the drawing
 * and calls DrawSampleInfoTitle last, inside a graphics container that restores the quality
 * settings afterwards.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    public class PathWayControl : MRLabel
    {

        #region Fields

        /// <summary>
        /// Shared by every instance. Its Height fixes the control's height, and its Width is where
        /// the stretched fill starts.
        /// </summary>
        private static Image PathWay = Properties.Resources.Pathway;
        /// <summary>
        /// Left x of the caption rectangle. The caption gets Width minus 165 pixels, so a control
        /// narrower than 165 leaves it zero or negative width.
        /// </summary>
        private static int TextStartPos = 165;															  
        /// <summary>
        /// Width of the source slice that is copied from near the image's right edge and stretched
        /// over any extra width.
        /// </summary>
        private static int PartialWidth = 10;
        private static int TextBottomPadding = 1;

        /// <summary>
        /// RackWidth and RackStartPos place the title band. It is centered for a 368-pixel column,
        /// then shifted 40 pixels right, leaving it 328 pixels wide.
        /// </summary>
        private static int RackWidth = 368;
        private static int RackStartPos = 40;
        private static int InfoHeight = 20;

        private static Font sampleNoFont = LabXpertThemeManager.GetLanguageFont(12f, FontStyle.Bold, GraphicsUnit.Pixel);

        private static string SampleNo = ResManager.GetStrOrId("IDS_TITLE_SAMPLEID");
        private static string SerialNo = ResManager.GetStrOrId("IDS_LIST_LISNO");

        #endregion

        #region Constructor

        public PathWayControl()
            : base()
        {
            // Minimum and maximum heights both equal the image height, so layout can change only
            // the width, which is capped at 3000.
            this.MinimumSize = new Size(0, PathWay.Height);
            this.MaximumSize = new Size(3000, PathWay.Height);
        }

        #endregion

        #region Private Methods

        private Rectangle SampleInfoRect
        {
            get
            {
                // Example: Width 600 gives x = (600 - 368) / 2 + 40 = 156, with a band 328 wide
                // and 20 high at the top edge.
                return new Rectangle((this.Width - RackWidth) / 2 + RackStartPos, 0, RackWidth - RackStartPos, InfoHeight);
            }
        }

        #endregion

        #region Pritected Methods

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage(PathWay,
             new Rectangle(0, 0, PathWay.Width, PathWay.Height),
             new Rectangle(0, 0, PathWay.Width, PathWay.Height),
             GraphicsUnit.Pixel
            );
            // When the control is wider than the image, the 10-pixel column span starting at
            // PathWay.Width - 11 is stretched over everything to the right of the image, extending
            // the image's right end.
            if (this.Width > PathWay.Width)
            {
                e.Graphics.DrawImage(PathWay,
                new Rectangle(PathWay.Width, 0, this.Width - PathWay.Width, PathWay.Height),
                new Rectangle(PathWay.Width - PartialWidth - 1, 0, PartialWidth, PathWay.Height),
                GraphicsUnit.Pixel
                );
            }

            // The container scopes the smoothing and ClearType settings to this paint pass.
            // EndContainer at the end restores the previous Graphics state.
            GraphicsContainer container = e.Graphics.BeginContainer();
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            if (!string.IsNullOrEmpty(this.Text))
            {
                using (StringFormat format = new StringFormat())
                {
                    format.Alignment = StringAlignment.Near;
                    // Far line alignment pins the caption to the bottom, TextBottomPadding (one
                    // pixel) above the control's lower edge.
                    format.LineAlignment = StringAlignment.Far;

                    using (SolidBrush brush = new SolidBrush(this.ForeColor))
                    {
                        e.Graphics.DrawString(this.Text, this.Font,
                            brush,
                            new Rectangle(TextStartPos, 0, this.Width - TextStartPos, this.Height - TextBottomPadding),
                            format);
                    }
                }
            }

            this.DrawSampleInfoTitle(e.Graphics);

            e.Graphics.EndContainer(container);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// 绘制样本号标题
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawSampleInfoTitle(Graphics graphics)
        {
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                using (SolidBrush brush = new SolidBrush(LabXpertColorTable.Instance.OperatorForeColorLight))
                {
                    Rectangle rect = this.SampleInfoRect;
                    // Insets 3 pixels on each side so the Near-aligned and Far-aligned titles stay
                    // off the band edges.
                    rect.Inflate(-3, 0);

                    graphics.DrawString(SampleNo, sampleNoFont, brush, rect, format);
                    format.Alignment = StringAlignment.Far;
                    graphics.DrawString(SerialNo, sampleNoFont, brush, rect, format);
                }
            }
        }

        #endregion

    }
}
