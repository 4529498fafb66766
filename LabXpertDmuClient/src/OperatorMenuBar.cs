/*
 * Paints the top menu bar and, in the Auditer view, lets it drag its form. In the Operator view
 * the background gets a date bar at the right edge with a slanted left side, holding a clock icon
 * and the current time, date and weekday. A 2000 ms Windows Forms timer invalidates the bar so the
 * clock refreshes. The timer starts when the handle is created or the view switches to Operator,
 * and stops when the handle is destroyed or the view leaves Operator. Dragging hands a left-button
 * move to the window manager as a system move command.
 */
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LabXpertDmuClient.Properties;

namespace LabXpertDmuClient
{
    internal class OperatorMenuBar : LabXpertMenuBar
    {
        private static Image currentTimeImg = Resources.CurrentTime;

        private const int CornerRadius = 5;
        private const int SlopeRadius = 10;

        private const int DateBarWidth = 550;
        private const int DateBarHeight = 45;
        private const int SlopeWidth = 45;
        private const int DateStrOffsetX = 185;

        private const uint WM_SYSCOMMAND = 0x0112;
        private const int SC_DRAGMOVE = 0xF012;

        private Timer dateTimer;
        private ClientViewType viewType;

        /// <summary>
        /// Weekday names are looked up once, when the type is first initialized, and then reused by
        /// every bar.
        /// </summary>
        private static Dictionary<DayOfWeek, string> WeekMap = new Dictionary<DayOfWeek, string> {
            {DayOfWeek.Monday, ResManager.GetStrOrId("IDS_MONDAY") },
            {DayOfWeek.Tuesday, ResManager.GetStrOrId("IDS_TUESDAY")},
            {DayOfWeek.Wednesday, ResManager.GetStrOrId("IDS_WEDNESDAY")},
            {DayOfWeek.Thursday, ResManager.GetStrOrId("IDS_THURSDAY")},
            {DayOfWeek.Friday, ResManager.GetStrOrId("IDS_FRIDAY")},
            {DayOfWeek.Saturday, ResManager.GetStrOrId("IDS_SATURDAY")},
            {DayOfWeek.Sunday, ResManager.GetStrOrId("IDS_SUNDAY") }
        };

        public ClientViewType ViewType {
            get { return this.viewType; }
            set {
                if (value != this.viewType) {
                    this.viewType = value;

                    // Without a handle the timer is left for OnHandleCreated to start; leaving
                    // Operator stops it, and the repaint makes the date area appear or disappear.
                    if (ClientViewType.Operator == viewType) {
                        if (IsHandleCreated)
                            StartTimer();
                    } else {
                        StopTimer();
                    }

                    if (this.IsHandleCreated) {
                        this.Invalidate();
                    }
                }
            }
        }

        private Rectangle DateBarRect {
            get {
                // The bar spans the rightmost 550 pixels, starting one pixel above the top.
                // Example: with Width 1280, Left is 730, Right is 1279 and Bottom is -1 + 45 = 44.
                Rectangle r = new Rectangle(this.Width - OperatorMenuBar.DateBarWidth,
                    -1, OperatorMenuBar.DateBarWidth - 1, OperatorMenuBar.DateBarHeight);
                return r;
            }
        }

        private bool mouseDown = false;

        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            StartTimer();
        }

        protected override void OnHandleDestroyed(EventArgs e) {
            base.OnHandleDestroyed(e);
            StopTimer();
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            this.mouseDown = true;
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            // mouseDown is set for any button, so the left-button test below is what limits
            // dragging.
            if (ClientViewType.Auditer != ViewType || !mouseDown) {
                return;
            }

            Form form = FindForm();
            if (e.Button == MouseButtons.Left && form != null) {
                // Capture is released first so the window manager, on receiving WM_SYSCOMMAND with
                // SC_DRAGMOVE, can track the mouse and move the form itself.
                Capture = false;
                NativeMethods.SendMessage((int)form.Handle, WM_SYSCOMMAND, SC_DRAGMOVE, 0);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            this.mouseDown = false;
        }

        protected override void OnPaintBackground(PaintEventArgs e) {
            // Base background painting is not called; the whole surface is cleared here, and
            // EndContainer restores the quality settings changed after BeginContainer.
            var conState = e.Graphics.BeginContainer();
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            e.Graphics.Clear(LabXpertColorTable.Instance.OperatorBackColor);
            if (ClientViewType.Operator == this.ViewType) {

                using (GraphicsPath path = this.CreateDateBarPath()) {
                    using (SolidBrush br = new SolidBrush(LabXpertColorTable.Instance.OperatorContentBackColor)) {

                        e.Graphics.FillPath(br, path);
                    }
                }
                DrawDate(e.Graphics);
            }
            e.Graphics.EndContainer(conState);
        }

        private GraphicsPath CreateDateBarPath() {
            GraphicsPath path = new GraphicsPath();
            Rectangle rc = this.DateBarRect;
            // slopePointSpan is the offset of a 45° point on a radius-10 circle: (int)(10 × cos
            // 45°) = 7. The path joins a 45° arc at the top-left, a slanted line, a 45° arc
            // reaching the bottom edge at Left + 45, the bottom edge, a radius-5 arc at the
            // bottom-right, the right edge and the top edge. With Left 730 and Top -1 the slanted
            // line runs from (737, 2) to (768, 41).
            double angleRadius = Math.PI * ((double)45 / 180);
            int slopePointSpan = (int)(SlopeRadius * Math.Cos(angleRadius));

            path.AddArc(new Rectangle(rc.Left - SlopeRadius, rc.Top, SlopeRadius * 2, SlopeRadius * 2), 270, 45);
            path.AddLine(new Point(rc.Left + slopePointSpan, rc.Top + SlopeRadius - slopePointSpan), new Point(rc.Left + SlopeWidth - slopePointSpan, rc.Bottom - SlopeRadius + slopePointSpan));
            path.AddArc(new Rectangle(rc.Left + SlopeWidth - SlopeRadius, rc.Bottom - SlopeRadius * 2, SlopeRadius * 2, SlopeRadius * 2), 90, 45);
            path.AddLine(new Point(rc.Left + SlopeWidth, rc.Bottom), new Point(rc.Right - CornerRadius, rc.Bottom));
            path.AddArc(new Rectangle(rc.Right - SlopeRadius, rc.Bottom - SlopeRadius, SlopeRadius, SlopeRadius), 0, 90);
            path.AddLine(new Point(rc.Right, rc.Bottom - CornerRadius), new Point(rc.Right, rc.Top));
            path.AddLine(new Point(rc.Right, rc.Top), new Point(rc.Left, rc.Top));
            return path;

        }

        private void StartTimer() {
            if (this.dateTimer != null) {
                return;
            }

            dateTimer = new Timer();
            // A Windows Forms timer ticks on the UI thread, so OnDateTimerTick can call Invalidate
            // directly.
            dateTimer.Interval = 2000;
            dateTimer.Tick += new EventHandler(this.OnDateTimerTick);
            dateTimer.Start();
        }

        private void StopTimer() {
            if (this.dateTimer != null) {
                dateTimer.Tick -= new EventHandler(this.OnDateTimerTick);
                dateTimer.Stop();
                dateTimer = null;
            }
        }

        private void OnDateTimerTick(object sender, EventArgs e) {
            this.Invalidate();
        }

        private void DrawDate(Graphics graph) {
            var conState = graph.BeginContainer();
            graph.SmoothingMode = SmoothingMode.HighQuality;
            graph.CompositingQuality = CompositingQuality.HighQuality;
            graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            DateTime nowTime = DateTimeHelper.Now;
            // Gives for example "14 : 05  <short date>  <weekday>", with the date in the current
            // culture's short format and the weekday from WeekMap.
            string timeStr = string.Format("{0}  {1}  {2}", nowTime.ToString("HH : mm"), nowTime.ToShortDateString(), WeekMap[nowTime.DayOfWeek]);
            // The width is measured with an 18-pixel font, while the text is drawn at 20 pixels;
            // only the icon position uses this width.
            int timeWidth = (int)graph.MeasureString(timeStr, LabXpertThemeManager.GetLanguageFont(18, FontStyle.Regular, GraphicsUnit.Pixel)).Width;


            Rectangle dateRect = this.DateBarRect;
            // The text area starts 185 pixels inside the bar, leaving 549 - 185 = 364 pixels in
            // which the string is centered.
            dateRect.Offset(DateStrOffsetX, 0);
            dateRect.Width = dateRect.Width - DateStrOffsetX;

            using (StringFormat sf = new StringFormat()) {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                using (SolidBrush br = new SolidBrush(this.ForeColor)) {
                    graph.DrawString(timeStr, LabXpertThemeManager.GetLanguageFont(20, FontStyle.Regular, GraphicsUnit.Pixel), br, dateRect, sf);
                }
            }
            // The 30-pixel icon box sits 50 pixels left of where the measured text would begin
            // once centered. Example: a timeWidth of 300 gives Left = dateRect.Left + 32 - 50,
            // which is 18 pixels before the text area.
            Rectangle picRect = new Rectangle(dateRect.Left + (dateRect.Width - timeWidth) / 2 - 50, dateRect.Top, 30, dateRect.Height);
            DrawHelper.DrawImage(graph, OperatorMenuBar.currentTimeImg, picRect, System.Drawing.ContentAlignment.MiddleCenter);
            graph.EndContainer(conState);
        }
    }
}
