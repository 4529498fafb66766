// Stand-in for Lyquidity.UtilityLibrary.Controls.RulerControl, an outside ruler control that no
// registry here serves. It holds only the members the template designer sets (MakeTemplateForm)
// and draws a plain ruler: numbered major marks, a middle mark and division marks, in millimetres
// or inches at the screen's resolution times ZoomFactor, and the mouse position when tracking is on.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lyquidity.UtilityLibrary.Controls
{
    public enum enumOrientation
    {
        Horizontal,
        Vertical
    }

    public enum enumScaleMode
    {
        Points,
        Pixels,
        Centimetres,
        Inches,
        MM
    }

    public enum enumRulerAlignment
    {
        TopLeft,
        BottomRight,
        Middle
    }

    public class RulerControl : Control
    {
        private enumOrientation orientation = enumOrientation.Horizontal;
        private enumScaleMode scaleMode = enumScaleMode.MM;
        private enumRulerAlignment rulerAlignment = enumRulerAlignment.BottomRight;
        private bool actualSize = true;
        private int divisions = 10;
        private int majorInterval = 1;
        private int middleMarkFactor = 3;
        private int divisionMarkFactor = 5;
        private double startValue;
        private double zoomFactor = 1;
        private bool verticalNumbers = true;
        private bool mouseTrackingOn;
        private int mousePosition = -1;

        public RulerControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        public enumOrientation Orientation { get { return orientation; } set { orientation = value; Invalidate(); } }
        public enumScaleMode ScaleMode { get { return scaleMode; } set { scaleMode = value; Invalidate(); } }
        public enumRulerAlignment RulerAlignment { get { return rulerAlignment; } set { rulerAlignment = value; Invalidate(); } }
        /// <summary>True: one unit on the ruler is one real unit at the screen's resolution; false: at 96 dpi.</summary>
        public bool ActualSize { get { return actualSize; } set { actualSize = value; Invalidate(); } }
        /// <summary>Division marks between two major marks.</summary>
        public int Divisions { get { return divisions; } set { divisions = Math.Max(1, value); Invalidate(); } }
        /// <summary>Units between two major marks (for MM, centimetres).</summary>
        public int MajorInterval { get { return majorInterval; } set { majorInterval = Math.Max(1, value); Invalidate(); } }
        /// <summary>The middle mark is the ruler's height divided by this.</summary>
        public int MiddleMarkFactor { get { return middleMarkFactor; } set { middleMarkFactor = Math.Max(1, value); Invalidate(); } }
        /// <summary>A division mark is the ruler's height divided by this.</summary>
        public int DivisionMarkFactor { get { return divisionMarkFactor; } set { divisionMarkFactor = Math.Max(1, value); Invalidate(); } }
        public double StartValue { get { return startValue; } set { startValue = value; Invalidate(); } }
        public double ZoomFactor { get { return zoomFactor; } set { zoomFactor = value > 0 ? value : 1; Invalidate(); } }
        public bool VerticalNumbers { get { return verticalNumbers; } set { verticalNumbers = value; Invalidate(); } }

        public bool MouseTrackingOn
        {
            get { return mouseTrackingOn; }
            set { mouseTrackingOn = value; mousePosition = -1; Invalidate(); }
        }

        /// <summary>Pixels per major interval.</summary>
        private double MajorPixels(Graphics g)
        {
            float dpi = actualSize ? (orientation == enumOrientation.Horizontal ? g.DpiX : g.DpiY) : 96f;
            double unitsPerInch;
            switch (scaleMode)
            {
                case enumScaleMode.Points: unitsPerInch = 72; break;
                case enumScaleMode.Pixels: unitsPerInch = dpi; break;
                case enumScaleMode.Inches: unitsPerInch = 1; break;
                default: unitsPerInch = 2.54; break; // centimetres; MM numbers them in millimetres
            }
            return dpi / unitsPerInch * majorInterval * zoomFactor;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            bool horizontal = orientation == enumOrientation.Horizontal;
            int length = horizontal ? Width : Height;
            int depth = horizontal ? Height : Width;
            double major = MajorPixels(g);
            double start = startValue * major;
            using (Pen pen = new Pen(ForeColor))
            using (Brush brush = new SolidBrush(ForeColor))
            using (StringFormat format = new StringFormat())
            {
                if (!horizontal && verticalNumbers)
                {
                    format.FormatFlags = StringFormatFlags.DirectionVertical;
                }
                int count = (int)Math.Ceiling((length + start) / major) + 1;
                for (int i = 0; i < count; i++)
                {
                    for (int d = 0; d < divisions; d++)
                    {
                        float pos = (float)(i * major + d * major / divisions - start);
                        if (pos < 0 || pos > length)
                        {
                            continue;
                        }
                        int mark = d == 0 ? depth : (divisions % 2 == 0 && d == divisions / 2)
                            ? depth / middleMarkFactor : depth / divisionMarkFactor;
                        DrawMark(g, pen, pos, depth, mark, horizontal);
                        if (d == 0)
                        {
                            int value = scaleMode == enumScaleMode.MM ? i * majorInterval * 10 : i * majorInterval;
                            PointF at = horizontal ? new PointF(pos + 2, 1) : new PointF(1, pos + 2);
                            g.DrawString(value.ToString(), Font, brush, at, format);
                        }
                    }
                }
                if (mouseTrackingOn && mousePosition >= 0)
                {
                    DrawMark(g, pen, mousePosition, depth, depth, horizontal);
                }
                g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }

        private void DrawMark(Graphics g, Pen pen, float pos, int depth, int mark, bool horizontal)
        {
            float from;
            switch (rulerAlignment)
            {
                case enumRulerAlignment.TopLeft: from = 0; break;
                case enumRulerAlignment.Middle: from = (depth - mark) / 2f; break;
                default: from = depth - mark; break;
            }
            if (horizontal)
            {
                g.DrawLine(pen, pos, from, pos, from + mark);
            }
            else
            {
                g.DrawLine(pen, from, pos, from + mark, pos);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (mouseTrackingOn)
            {
                mousePosition = orientation == enumOrientation.Horizontal ? e.X : e.Y;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mousePosition = -1;
            Invalidate();
        }
    }
}
