/*
 * Shows a SuggestionControl in a borderless drop-down whose window region is a rounded box with an
 * arrow on its right side. ShowDropDown computes how far the box would run past the bottom of the
 * primary screen's working area and stores this in arrowAlter. CreateBorderPath then moves the
 * arrow down by that amount. The region is rebuilt before showing and on every size change,
 * because the path depends on the current size and on arrowAlter. SetData should come before
 * ShowDropDown so the overflow uses the hosted control's final height.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    public class SuggestionDropDown : MRToolStripDropDown
    {
        #region Fields

        private SuggestionControl suggestionControl;
        private const int ArrowPos = 30;
        /// <summary>
        /// Pixels by which the drop-down would extend below the working area. Zero or negative
        /// means it fits.
        /// </summary>
        private int arrowAlter = 0;

        #endregion

        #region Constructor

        public SuggestionDropDown()
            : base()
        {
            this.InitDropDown();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="title"></param>
        /// <param name="content"></param>
        public void SetData(string title, string content)
        {
            this.suggestionControl.SetData(title, content);
        }

        public void ShowDropDown(Control ctrl, int x, int y)
        {
            Point p = ctrl.PointToScreen(new Point(x, y));

            Rectangle scrRect = Screen.PrimaryScreen.WorkingArea;
            // Example: p.Y 900, vertical padding 9, control height 120 and a working-area bottom
            // of 1000 give 900 + 9 + 120 - 1000 = 29.
            this.arrowAlter = p.Y + Padding.Vertical + this.suggestionControl.Height - scrRect.Bottom;

            using (GraphicsPath borderPath = this.CreateBorderPath())
            {
                this.Region = new Region(borderPath);
            }

            this.Show(ctrl, x, y);
        }

        #endregion

        #region Overrides

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            using (GraphicsPath borderPath = this.CreateBorderPath())
            {
                this.Region = new Region(borderPath);
            }
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
        }

        #endregion

        #region Private Methods

        private void InitDropDown()
        {
            // AutoClose is off, so the drop-down stays open until the caller closes it.
            this.AutoClose = false;
            this.DropShadowEnabled = false;
            this.BackColor = Color.FromArgb(55, 69, 96);
            // Right padding of 17 leaves room for the 11-pixel arrow drawn at the right edge.
            this.Padding = new Padding(6, 5, 17, 4);

            this.suggestionControl = new SuggestionControl();

            ToolStripControlHost host = new ToolStripControlHost(this.suggestionControl);
            this.Items.Add(host);
        }

        private GraphicsPath CreateBorderPath()
        {
            int arrowLength = 16; //箭头一层长度
            // (int)(16 * sin 45 degrees) = 11 pixels, which is the arrow's horizontal depth.
            int arrowWidth = (int)(arrowLength * Math.Sin(45 * Math.PI / 180.0f)); //箭头宽度
            // The arrow tip sits 30 pixels below the top, plus any positive overflow. With
            // arrowAlter 29 it moves to 59.
            int arrowPoint = ArrowPos + (arrowAlter > 0 ? arrowAlter : 0); //8-LINE图样上箭头的y轴坐标位置
            int margin = 4;

            Rectangle contourRect = new Rectangle(0, 0, this.Width, this.Height);
            // The path runs one pixel inside the window on each side.
            contourRect.Inflate(-1, -1);

            GraphicsPath borderPath = new GraphicsPath();
            // The right side runs down from the top corner to the arrow, out to the tip at the
            // right edge, back in, and down to the bottom corner.
            borderPath.AddLines(new Point[] {
                new Point(contourRect.Right - arrowWidth, contourRect.Top + margin), //右上角点下移m
                new Point(contourRect.Right - arrowWidth, contourRect.Top + arrowPoint - arrowLength / 2),
                new Point(contourRect.Right, contourRect.Top + arrowPoint), //中点
                new Point(contourRect.Right - arrowWidth,  contourRect.Top + arrowPoint + arrowLength / 2),
                new Point(contourRect.Right - arrowWidth, contourRect.Bottom - margin) //右下角点上移m
            });

            // The corners are quarter arcs 8 pixels across, traced clockwise: bottom-right,
            // bottom-left, top-left, top-right. CloseFigure joins the last arc back to the first
            // line.
            borderPath.AddArc(new Rectangle(contourRect.Right - arrowWidth - 2 * margin, contourRect.Bottom - 2 * margin, 2 * margin, 2 * margin), 0, 90);
            borderPath.AddArc(new Rectangle(contourRect.Left, contourRect.Bottom - 2 * margin, 2 * margin, 2 * margin), 90, 90);
            borderPath.AddArc(new Rectangle(contourRect.Left, contourRect.Top, 2 * margin, 2 * margin), 180, 90);
            borderPath.AddArc(new Rectangle(contourRect.Right - arrowWidth - 2 * margin, contourRect.Top, 2 * margin, 2 * margin), 270, 90);

            borderPath.CloseFigure();

            return borderPath;
        }

        #endregion
    }
}
