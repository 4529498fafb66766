/*
 * Paints a fixed flowchart of sample-processing stages as labelled boxes joined by lines, with
 * average times and percentages from Data written beside them. Draw lays everything out top to
 * bottom. Its first section depends on whether the server TAT configuration enables collect time,
 * sign time, both or neither, and everything below shifts with that choice. Boxes are
 * DrawRectangle objects and links are DrawLineEx objects, built per call. Text goes through two
 * DrawStr overloads, and figures come from GetPercentStr and GetAvgTimeStr. Setting Data
 * invalidates the control, and OnPaint then redraws using the current scroll offset.
 */
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// TAT统计绘图类
    /// </summary>
    public class TATStatisticDraw : MRUserControl
    {
        private System.ComponentModel.IContainer components;
        Font txtFont = LabXpertThemeManager.GetLanguageFont(10f, FontStyle.Bold, GraphicsUnit.Point);
        Color lineColor = Color.FromArgb(69, 161, 45);
        Color labelColor = Color.FromArgb(164,186, 206);
        Color strColor = Color.FromArgb(77, 84, 94);
        /// <summary>
        /// Pen width for arrow links, halved for the plain branch lines. Inside Draw, a local
        /// lineWidth of 450 hides this field, so there "this.lineWidth" means 8 and the bare name
        /// means 450.
        /// </summary>
        int lineWidth = 8;
        
        private TATStatisticInfo[] data;
        /// <summary>
        /// 获取或者设置用于在 TAT区域中绘制的数据集合；
        /// </summary>
        /// <remarks>
        /// 当修改该属性的值时将会引起对控件的通知进行重绘。
        /// </remarks>
        public TATStatisticInfo[] Data
        {
            get { return data; }
            set { data = value; Invalidate();}
        }
        /// <summary>
        /// 实例化 <see cref="TATStatisticDraw"/> 类的新实例。
        /// </summary>
        public TATStatisticDraw()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 引发 <seealso cref="Control.Paint"/> 事件。 
        /// </summary>
        /// <param name="e">包含事件数据的 <see cref="PaintEventArgs"/>。</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            GraphicsContainer state = e.Graphics.BeginContainer();
            // AutoScrollPosition is negative when scrolled, so shifting by it moves the drawing
            // with the scroll bars. The container restores the transform afterwards.
            e.Graphics.TranslateTransform(AutoScrollPosition.X, (float)AutoScrollPosition.Y);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            Draw(data, e.Graphics);
            e.Graphics.EndContainer(state);
        }

        private void Draw(TATStatisticInfo[] data, Graphics g)
        {
            // Worked layout: with both times enabled, the boxes sit at y 0 and 170 and the
            // analysis box at 340. With only one enabled, the first box sits at 30 and the
            // analysis box at 200. With neither enabled, y jumps straight to 200.
            int x = 20,y = 0,width = 120, height = 60,gap = 5;
            int lineHeight = 100;//固定线条长度
            int lineWidth = 450;
            int txtHeight = 28;//字高度
            // The configuration is fetched on every paint; when it is null nothing at all is
            // drawn.
            TATInfo tatInfo = ClientServiceOP.Instance.ServerConfigService.GetTATInfo();
            if (tatInfo == null) return;
            if (tatInfo.UseCollectTime || tatInfo.UseSignTime)
            {
                if (tatInfo.UseCollectTime && tatInfo.UseSignTime)
                {
                    DrawRect(x, y, width, height, ResManager.GetStrOrId("IDS_SAMPLE_HISTORY_DRAW"), g);
                    y += height + gap;
                    DrawLine(x + width / 2, y, x + width / 2, y + lineHeight, g);//绘制直线
                    // this.lineWidth is the field value 8, so the text starts 8 pixels right of
                    // the vertical line's x of 80, about a third of the way down.
                    DrawStr(x + width / 2 + this.lineWidth, y + lineHeight / 3 + 5, this.GetAvgTimeStr(data, RegionType.Sign), g);
                    y += lineHeight + gap;
                    DrawRect(x, y, width, height, ResManager.GetStrOrId("IDS_SAMPLE_HISTORY_CHECKIN"), g);
                    y += height + gap;
                }
                else if (tatInfo.UseCollectTime)
                {
                    y = 30;
                    DrawRect(x, y, width, height, ResManager.GetStrOrId("IDS_SAMPLE_HISTORY_DRAW"), g);
                    y += height + gap;
                }
                else
                {
                    y = 30;
                    DrawRect(x, y, width, height, ResManager.GetStrOrId("IDS_SAMPLE_HISTORY_CHECKIN"), g);
                    y += height + gap;
                }
               
                DrawLine(x + width / 2, y, x + width / 2, y + lineHeight, g);//绘制直线
                DrawStr(x + width / 2 + this.lineWidth, y + lineHeight / 3 + 5, this.GetAvgTimeStr(data, RegionType.Analyze), g);
                y += lineHeight + gap;
            }
            else
            {
                y = 200;
            }
            
            DrawRect(x, y, width, height, ResManager.GetStrOrId("IDS_SAMPLE_FLOW_SAMPLE_ANALYSE"), g);
            y += height + gap;
            
            DrawLine(x + width / 2, y, x + width / 2, y + lineHeight, g);//绘制直线
            y += lineHeight + gap;

            // With the analysis box at 200, the line below it runs from 265 to 365 and y becomes
            // 370. So newX is 88 and newY is 315, the midpoint of that line, where the branch
            // starts.
            int newX = x + width / 2 + this.lineWidth;
            int newY = y - lineHeight / 2-gap;
            DrawLine(newX, newY, newX + 300, newY, g, false);//绘制直线
            newX += 200;
            // A vertical trunk at x 288 rises 240 pixels, and the horizontal lines at newY,
            // newY-120 and newY-240 feed the three result boxes.
            DrawLine(newX, newY, newX, newY - 240, g, false);//绘制直线
            DrawLine(newX, newY - 120, newX + 100, newY - 120, g, false);//绘制直线
            DrawLine(newX - 2, newY - 240, newX + 100, newY - 240, g, false);//绘制直线
            newX += 100 + gap;
            // Raising the box by half its height (to 285) centres it on the horizontal at 315. The
            // same offset centres the boxes at -120 and -240 on their branches.
            newY -= height / 2;
            DrawRect(newX, newY, width, height, ResManager.GetStrOrId("IDS_CMD_MICROSCOPIC_VALIDATION"), g);//检视
            if (data != null && data.Length > 0)
            {
                DrawStr(newX, newY - txtHeight, this.GetPercentStr(data, RegionType.MicroCheckAudit), g);
                DrawStr(newX + 60, newY - txtHeight, this.GetAvgTimeStr(data, RegionType.MicroCheckAudit), g);
            }
            DrawRect(newX, newY - 120, width, height, ResManager.GetStrOrId("IDS_SAMPLE_FLOW_MANUAL_VALIDATE"), g);
            if (data != null && data.Length > 0)
            {
                DrawStr(newX, newY - 120 - txtHeight, this.GetPercentStr(data, RegionType.ManualAudit), g);
                DrawStr(newX + 60, newY - 120 - txtHeight, this.GetAvgTimeStr(data, RegionType.ManualAudit), g);
            }
            DrawRect(newX, newY - 240, width, height, ResManager.GetStrOrId("IDS_SET_AUTO_AUDIT"), g);
            if (data != null && data.Length > 0)
            {
                DrawStr(newX, newY - 240 - txtHeight, this.GetPercentStr(data, RegionType.AutoAudit), g);
                // The automatic-audit time is a fixed "<1" plus the seconds unit, not a value read
                // from data.
                DrawStr(newX + 60, newY - 240 - txtHeight, String.Format("<1{0}",ResManager.GetStrOrId("IDS_COMMON_SECOND")), g);
            }
            
            
            DrawRect(x, y, width, height, ResManager.GetStrOrId("IDS_CMD_VALIDATION"), g);  
            x += width + gap;

            // Uses the local lineWidth of 450: with x at 145 the arrow spans to 595 at the box's
            // vertical middle. The centred text above it uses the same width.
            DrawLine(x, y + height / 2, x + lineWidth, y + height / 2, g);//绘制直线
            DrawStr(new Rectangle(x, y + height / 2 - txtHeight, lineWidth, 30), this.GetAvgTimeStr(data, RegionType.Reporte), g);
            x += lineWidth + gap;

            DrawRect(x, y, width, height, ResManager.GetStrOrId("IDS_SAMPLE_HISTORY_COMM"), g);
            // Moves 1.5 box heights below the top of the bottom row; for example, 370 becomes 460
            // for the separator line.
            y += 3 * height / 2;//y基本确定

            x = 0; width = this.Width;
            g.DrawLine(new Pen(strColor), new Point(x, y), new Point(x + width, y));

            // Stays empty when there is no data, so the summary below the separator draws nothing
            // visible.
            string tatStr = string.Empty;
            if (data != null && data.Length>0)
            {
                tatStr += string.Format("{0}{1}", ResManager.GetStrOrId("IDS_PERCENTAGE_RATE_REPORT_ON_TIME"),this.GetPercentStr(data,RegionType.Total)) + Environment.NewLine;
                tatStr += string.Format("{0}{1}", ResManager.GetStrOrId("IDS_MEAN_REPORTING_TIME"),this.GetAvgTimeStr(data, RegionType.Total));
            }
            DrawStr(x + 100, y + 20, tatStr, g);
        }

        /// <summary>
        /// Arrow links get the green colour, the full 8-pixel width and an arrow end cap. Plain
        /// links get the label colour at width 4. The two-point constructor matches
        /// DrawLineEx.Draw, which paints only lines with exactly two points.
        /// </summary>
        private void DrawLine(int x1, int y1, int x2, int y2, Graphics g, bool isArrow = true)
        {
            var line = new DrawLineEx(x1, y1, x2, y2);
            line.IsArrow = isArrow;
            if (isArrow)
            {
                line.BorderColor = lineColor;
                line.BorderWidth = lineWidth;
            }
            else
            {
                line.BorderColor = labelColor;
                line.BorderWidth = lineWidth / 2;
            }
            line.Draw(g);
        }
        
        private void DrawRect(int x, int y, int width, int height, string txt, Graphics g)
        {
            var rect = new DrawRectangle(x, y, width, height)
                 {
                     FillColor = Color.White,
                     BorderColor = Color.FromArgb(145, 170, 201),
                     BorderWidth = 1,
                     TextColor = strColor,
                     Font = txtFont,
                     Text = txt
                 };
            rect.Draw(g);
        }


        /// <summary>
        /// Draws text with its top-left at the given point, inside a container so the rendering
        /// hints are restored afterwards.
        /// </summary>
        private void DrawStr(int x, int y, string txt, Graphics g)
        {
            GraphicsContainer gc = g.BeginContainer();
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            using (SolidBrush brush = new SolidBrush(strColor))
            {
                g.DrawString(txt, txtFont, brush, new PointF(x, y));
            }
            g.EndContainer(gc);
        }


        /// <summary>
        /// Centres the text horizontally within rect and aligns it to the top edge, which keeps it
        /// just above the line it labels.
        /// </summary>
        private void DrawStr(Rectangle rect, string txt, Graphics g)
        {
            GraphicsContainer gc = g.BeginContainer();

            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            using (SolidBrush brush = new SolidBrush(strColor))
            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Near;
                g.DrawString(txt, txtFont, brush, rect, sf);

            }
            g.EndContainer(gc);
        }

        /// <summary>
        /// Uses the first entry whose region type matches. A missing entry or a negative percent
        /// yields an empty string. A percent of 12.34 gives "12.3%", with the current culture's
        /// decimal separator.
        /// </summary>
        private string GetPercentStr(TATStatisticInfo[] data, RegionType type)
        {
            if (data != null && data.Length > 0)
            {
                var info = data.FirstOrDefault(p => p.RegionType == type);
                if (info != null && info.Percent >= 0)
                {
                    return info.Percent.ToString("F1", CultureInfo.CurrentCulture) + "%";
                }
            }
            return string.Empty;
        }

        private string GetAvgTimeStr(TATStatisticInfo[] data, RegionType type)
        {
            string strRet = string.Empty;
            if (data != null && data.Length > 0)
            {
                var info = data.FirstOrDefault(p => p.RegionType == type);
                if (info != null && info.AvgTime >= 0)
                {
                    // AvgTime is read as minutes. For 75.5, TotalHours truncates to 1, Minutes is
                    // 15 and Seconds is 30. Hours and minutes are skipped when zero, but seconds
                    // always appear. Because TotalHours is used, 1500 minutes shows as 25 hours
                    // rather than wrapping into days.
                    var ts = TimeSpan.FromMinutes(info.AvgTime);
                    var hour = (int)ts.TotalHours;
                    var min = ts.Minutes;
                    var sec = ts.Seconds;
                    if (hour > 0)
                    {
                        strRet += string.Format("{0}{1}", hour.ToString(), ResManager.GetStrOrId("IDS_TIME_UNIT_HOUR"));
                    }
                    if (min > 0)
                    {
                        strRet += string.Format("{0}{1}", min.ToString(), ResManager.GetStrOrId("IDS_SET_TAT_MINUTE"));
                    }
                    strRet += string.Format("{0}{1}", sec.ToString(), ResManager.GetStrOrId("IDS_COMMON_SECOND"));
                }
            }
            return strRet;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。 </param>
        protected override void Dispose(bool disposing)
        {
            // The label font is disposed and the field cleared on every Dispose call, before the
            // container and base disposal.
            this.txtFont.Dispose();
            this.txtFont = null;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 初始化系统集成中运行时组件所需的元素；
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TATStatisticDraw
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TATStatisticDraw";
            this.Size = new System.Drawing.Size(740, 710);
            this.ResumeLayout(false);
        }
    }
}
