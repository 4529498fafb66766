/*
 * CombinationTrackBar frames a vertical MRTrackBar with a nine-part themed background and paints
 * number labels to the left of its ticks. The labels are drawn during background painting from the
 * tick positions the trackbar reports. The first tick gets Maximum, the last gets Minimum, and the
 * middle tick gets the midpoint when the tick count is odd. Each label is divided by 10 raised to
 * MagTimesPow. A Region, rebuilt each time the trackbar resizes, clips away its left 6 pixels.
 */
namespace Quavito.Hematology.PublicControls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Text;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class CombinationTrackBar : MRUserControl
    {
        //----背景色
        private const string StrBackground1 = "Background1";
        //----背景色
        private const string StrBackground2 = "Background2";
        //----背景色
        private const string StrBackground3 = "Background3";
        //----背景色
        private const string StrBackground4 = "Background4";
        //----背景色
        private const string StrBackground5 = "Background5";
        //----背景色
        private const string StrBackground6 = "Background6";
        //----背景色
        private const string StrBackground7 = "Background7";
        //----背景色
        private const string StrBackground8 = "Background8";
        //----背景色
        private const string StrBackground9 = "Background9";
        //----刻度字体
        private static Font scaleFont = new Font("Microsoft YaHei", 8f);
        //10 ^ magTimesPow
        private int magTimesPow = 0;
        private const int Floor = 10;
        private const int TrackBarClipWidth = 6;

        private IContainer components;
        private MRTrackBar trackBar;

        public CombinationTrackBar()
            : base()
        {
            InitializeComponent();
            // The SizeChanged handler is attached only after Size is set in InitializeComponent,
            // so the first Region has to be built here.
            UpdateTrackBarRegion();
        }

        /// <summary>
        /// 数值显示倍数:10^magTimesPow
        /// </summary>
        [DefaultValue(0)]
        public int MagTimesPow
        {
            get { return magTimesPow; }
            set
            {
                // Invalidate repaints the background, so the labels are redrawn with the new
                // divisor.
                magTimesPow = value;
                Invalidate();
            }
        }

        public MRTrackBar TrackBar
        {
            get { return trackBar; }
        }

        private int MagnifyTimes
        {
            get
            {
                // For example, magTimesPow 2 gives 100, so a Maximum of 5000 is labelled 50.
                return (int)Math.Pow(Floor, magTimesPow);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            if (e == null)
            {
                return;
            }

            // The labels are painted as part of the background, beneath child controls, so they
            // are only visible to the left of the trackbar's clipped area.
            DrawBackground(e.Graphics);
            DrawScale(e.Graphics);
        }

        private void DrawBackground(Graphics g)
        {
            if (g == null)
            {
                return;
            }

            //先绘制背景
            Rectangle rect = this.ClientRectangle;
            DrawHelper.Draw9Combination(g, StrBackground1, StrBackground2, StrBackground3, StrBackground4, StrBackground5
                , StrBackground6, StrBackground7, StrBackground8, StrBackground9
                , rect);        
        }

        private void DrawScale(Graphics g)
        {
            if (g == null)
            {
                return;
            }

            // Tick offsets come from the trackbar and are added to its Top below. An empty list
            // means no labels are drawn.
            List<float> trackbarTicks = trackBar.Ticks;
            if (trackbarTicks.Count <= 0)
            {
                return;
            }

            // BeginContainer isolates the quality and text settings below, so EndContainer
            // restores the caller's Graphics state.
            GraphicsContainer stateSave = g.BeginContainer();

            g.SmoothingMode = SmoothingMode.HighQuality;
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            // With 5 ticks, indices 0 and 4 get Maximum and Minimum and index (5-1)/2 = 2 gets the
            // midpoint. With 4 ticks no middle label is drawn.
            bool draw15 = !(0 == trackbarTicks.Count % 2); //刻度数量是否为奇数
            float halfFontHeight = scaleFont.Height / 2f;
            Rectangle textRect;

            using (SolidBrush foreBrush = new SolidBrush(ThemeManager.Instance.ColorTable.TrackDrark))
            {
                using (StringFormat format = new StringFormat())
                {
                    format.Alignment = StringAlignment.Far;
                    format.LineAlignment = StringAlignment.Center;

                    for (int i = 0; i < trackbarTicks.Count; i++)
                    {
                        // Each label box starts at x 3, ends at trackBar.Left + 6 (the clipped
                        // edge) and is centred vertically on the tick. Far alignment pushes the
                        // text against the trackbar.
                        textRect = new Rectangle(3, (int)(trackBar.Top + trackbarTicks[i] - halfFontHeight), (trackBar.Left + 6 - 3), scaleFont.Height);

                        if (i == 0)
                        {
                            //绘制最大值
                            g.DrawString((trackBar.Maximum / MagnifyTimes).ToString(CultureInfo.CurrentCulture), scaleFont, foreBrush, textRect, format);
                        }
                        else if (i == (trackbarTicks.Count - 1))
                        {
                            //绘制最小值
                            g.DrawString((trackBar.Minimum / MagnifyTimes).ToString(CultureInfo.CurrentCulture), scaleFont, foreBrush, textRect, format);
                        }
                        else if (draw15 && (i == (trackbarTicks.Count - 1) / 2))
                        {
                            //绘制中间值
                            g.DrawString(((trackBar.Maximum + trackBar.Minimum) / 2 / MagnifyTimes).ToString(CultureInfo.CurrentCulture), scaleFont, foreBrush, textRect, format);
                        }
                    }
                }
            }

            g.EndContainer(stateSave);
        }

        private void UpdateTrackBarRegion()
        {
            // The 6-pixel strip on the left is left out of the new Region, so the trackbar neither
            // draws nor takes mouse input there.
            trackBar.Region = new Region(new Rectangle(6, 0, trackBar.Width - 6, trackBar.Height));
        }

        private void OnTrackBarSizeChanged(object sender, EventArgs e)
        {
            UpdateTrackBarRegion();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.trackBar = new Quavito.Hematology.PublicControls.MRTrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // trackBar
            // 
            this.trackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBar.AutoSize = false;
            this.trackBar.Location = new System.Drawing.Point(47, 6);
            this.trackBar.Name = "trackBar";
            this.trackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBar.Size = new System.Drawing.Size(35, 188);
            this.trackBar.TabIndex = 0;
            this.trackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBar.SizeChanged += new System.EventHandler(this.OnTrackBarSizeChanged);
            // 
            // CombinationTrackBar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.trackBar);
            this.Name = "CombinationTrackBar";
            this.Size = new System.Drawing.Size(88, 200);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
