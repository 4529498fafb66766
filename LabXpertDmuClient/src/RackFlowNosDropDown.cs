/*
 * Shows RackFlowNosControl in a borderless drop-down whose outline is a rounded panel with a
 * pointed tab on its left edge. SetData simply forwards to the hosted control. Each size change
 * rebuilds the window Region from CreateBorderPath, so the visible shape always tracks the current
 * size.
 */
using Quavito.Hematology.PublicControls;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class RackFlowNosDropDown : MRToolStripDropDown
    {
        private RackFlowNosControl flowNosControl;

        public RackFlowNosDropDown()
        {
            InitDropDown();
        }

        public void SetData(string invalidId, RackFlowNos rackFlowNos)
        {
            // The hosted control is created in the constructor, so it exists before any call here.
            flowNosControl.SetData(invalidId, rackFlowNos);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            using (GraphicsPath path = CreateBorderPath())
            {
                // The path is disposed after the Region is built from it, since Region keeps its
                // own copy of the outline.
                base.Region = new Region(path);
            }
        }

        /// <summary>
        /// 初始化下拉
        /// </summary>
        private void InitDropDown()
        {
            // With AutoClose off, clicks elsewhere do not close the drop-down, so its owner must
            // close it.
            base.AutoClose = false;
            base.DropShadowEnabled = false;
            base.BackColor = Color.FromArgb(55, 69, 96);
            // The 17-pixel left padding is wider than the 11-pixel pointer strip, keeping the
            // hosted control to the right of it.
            base.Padding = new Padding(17, 5, 6, 4);

            flowNosControl = new RackFlowNosControl();
            ToolStripControlHost host = new ToolStripControlHost(flowNosControl);
            Items.Add(host);
        }

        /// <summary>
        /// 创建下拉框边框路径
        /// </summary>
        private GraphicsPath CreateBorderPath()
        {
            int radius = 16;
            // radius2 is 16 times sin 45 degrees, truncated to 11. This is how far the panel's
            // left side sits from the pointer tip.
            int radius2 = (int)((double)radius * Math.Sin(Math.PI / 4.0));
            int APEX_Y_OFFSET = 30;
            int INSIDE_OFFSET = 4;
            Rectangle rect = new Rectangle(0, 0, base.Width, base.Height);
            rect.Inflate(-1, -1);
            GraphicsPath path = new GraphicsPath();
            // The outline runs from the bottom-left up the panel side to the tip at x=Left,
            // y=Top+30. The tab's base spans 8 pixels above and below the tip, from Top+22 to
            // Top+38.
            path.AddLines(new Point[5]
            {
            new Point(rect.Left + radius2, rect.Bottom - INSIDE_OFFSET),
            new Point(rect.Left + radius2, rect.Top + APEX_Y_OFFSET + radius / 2),
            new Point(rect.Left, rect.Top + APEX_Y_OFFSET),
            new Point(rect.Left + radius2, rect.Top + APEX_Y_OFFSET - radius / 2),
            new Point(rect.Left + radius2, rect.Top + INSIDE_OFFSET)
            });
            // The four corner arcs use a diameter of 8, which is twice the inside offset. They go
            // clockwise from top-left, and CloseFigure joins the last arc back to the starting
            // point.
            path.AddArc(new Rectangle(rect.Left + radius2, rect.Top, 2 * INSIDE_OFFSET, 2 * INSIDE_OFFSET), 180f, 90f);
            path.AddArc(new Rectangle(rect.Right - 2 * INSIDE_OFFSET, rect.Top, 2 * INSIDE_OFFSET, 2 * INSIDE_OFFSET), -90f, 90f);
            path.AddArc(new Rectangle(rect.Right - 2 * INSIDE_OFFSET, rect.Bottom - 2 * INSIDE_OFFSET, 2 * INSIDE_OFFSET, 2 * INSIDE_OFFSET), 0f, 90f);
            path.AddArc(new Rectangle(rect.Left + radius2, rect.Bottom - 2 * INSIDE_OFFSET, 2 * INSIDE_OFFSET, 2 * INSIDE_OFFSET), 90f, 90f);
            path.CloseFigure();
            return path;
        }
    }
}
