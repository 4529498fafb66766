/*
 * Draws a fixed list of nine line widths as 27-pixel rows and lets the user pick one by clicking.
 * Each row shows a sample line, a label and the unit. The lines dictionary holds
 * label-to-pen-width pairs, and both OnPaint and OnMouseClick walk it in enumeration order, so the
 * row index taken from the mouse Y position selects the entry drawn there. The chosen pen width is
 * kept in Thick, marked with a selected icon and reported through LineWidthSelected. The row under
 * the pointer gets a highlighted background, and mouse moves repaint only when the pointer crosses
 * into another row.
 */
using System; 
using System.Collections.Generic; 
using System.ComponentModel;
using System.Windows.Forms; 
using System.Drawing; 
 
namespace Quavito.Hematology.PublicControls 
{ 
    public class LineWidthPlate:UserControl 
    {
        public event EventHandler<LineWidthSelectedEventArgs> LineWidthSelected;

        /// <summary>
        /// Row pitch shared by painting and hit testing, so changing it moves the drawn rows and
        /// the click targets together.
        /// </summary>
        private const int RowHeight = 27;

        private const string StrSelected = "Selected";

        private const string StrCurBack = "SelectedBar2";

        private IContainer components;

        private string unit = "磅";

        /// <summary>
        /// Appended to each key when a label is drawn. Setting Unit does not repaint, so new text
        /// appears only on the next paint.
        /// </summary>
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }
        
        private int leftMargin = 14;

        //画线的“线”的长度
        private int lineLength = 92; 

        //线与文本间的空间
        private int lineTextSpace = 10; 
        
        //“单位”列的宽度
        private int unitWidth = 60;

        //选中状态下倒三角图标的宽度
        private int selectedWidth = 40;

        //原始数据
        //nLine：在本控件中这个值并没有确切的意思，仅仅是用来显示个数字而已，
        //后台会据此按scale来转换成磅的，
        //如1scale实际为0.25磅（更多台的值是0.225磅），那么nLine为0.25的话，实际线粗就是0.25磅
        private Dictionary<float, float> lines = new Dictionary<float, float>();

        private float thick = 1.0f;

        public float Thick
        {
            get { return thick; }
            // Repaints only when the value actually changes; the comparison is exact float
            // equality, the same test OnPaint uses to place the selected icon.
            set
            {
                if (value != this.thick)
                {
                    this.thick = value;

                    this.Invalidate();
                }
            }
        }

        public LineWidthPlate() 
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            this.InitLines();
        } 

        private int lastMousePos = -1;//Row

        //计算鼠标当前到达第几个Line
        private int CurMousePos
        {
            get
            {
                // Reads the live cursor position instead of an event argument, so the row is
                // recomputed on each use; for Y = 60 it returns 60 / 27 = 2, the third row.
                Point pt = this.PointToClient(MousePosition);
                return pt.Y / RowHeight;
            }
        }

        protected virtual void OnLineWidthSelected(LineWidthSelectedEventArgs args)
        {
            if (LineWidthSelected != null)
            {
                LineWidthSelected(this, args);
            }
        }

        #region Event handlers

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Invalidating only on a row change moves the hover highlight without repainting for
            // every pixel of movement.
            if (CurMousePos != this.lastMousePos)
            {
                this.lastMousePos = CurMousePos;

                this.Invalidate();
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // A click below the last row gives an index that no entry reaches, so Thick keeps its
            // value, but the event below is still raised with the current width.
            int index = this.CurMousePos;

            int row = 0;

            // Counts through the dictionary in the same order OnPaint draws the rows; for index 2
            // this stops at the pair (0.75, 1.00) and sets Thick to 1.00.
            foreach (KeyValuePair<float, float> pair in this.lines)
            {
                if (row == index)
                {
                    this.Thick = pair.Value;
                    break;
                }

                row++;
            }
            this.OnLineWidthSelected(new LineWidthSelectedEventArgs(this.Thick));

            base.OnMouseClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (e != null)
            {
                Rectangle rect;
                int lineY = 0;

                using (var brush = new SolidBrush(ThemeManager.Instance.ColorTable.ZebraLight))
                using (var pen = new Pen(Color.Black))
                {
                    int i = 0;
                    foreach (KeyValuePair<float, float> p in this.lines)
                    {
                        rect = new Rectangle(0, i * RowHeight, this.Width, RowHeight);
                        if (CurMousePos == i)
                        {
                            DrawHelper
                                .DrawHorizontalScale(e.Graphics,
                                StrCurBack,
                                rect);
                        }
                        else
                        {
                            // Even rows get the light zebra shade and odd rows the dark one; the
                            // same brush is recoloured afterwards for the text.
                            brush.Color = i % 2 == 0
                                ? ThemeManager.Instance.ColorTable.ZebraLight
                                : ThemeManager.Instance.ColorTable.ZebraDark;
                            e.Graphics.FillRectangle(brush, rect);
                        }

                        pen.Width = p.Value;
                        // Centres the stroke vertically in its row. RowHeight / 2 is the integer
                        // 13, so row 2 with width 1.00 gives 54 + 13 - 0.5 = 66.5, which truncates
                        // to 66.
                        lineY = (int)(i * RowHeight + RowHeight / 2 - p.Value / 2.0f);
                        e.Graphics.DrawLine(pen,
                            new Point(this.leftMargin, lineY),
                            new Point(this.leftMargin + this.lineLength, lineY));

                        using (StringFormat strFormat = new StringFormat())
                        {
                            strFormat.Alignment = StringAlignment.Near;
                            strFormat.LineAlignment = StringAlignment.Center;

                            brush.Color = ThemeManager.Instance.ColorTable.TextDark;
                            using (Font font = new Font(ThemeManager.Instance.MenuFont, FontStyle.Regular))
                            {
                                // The container limits the quality and text settings below to this
                                // string; EndContainer restores the earlier Graphics state before
                                // the next row is drawn.
                                var s = e.Graphics.BeginContainer();
                                //以下三条语句是为了保持显示效果与以前保持一致，以前用的是DrawString2
                                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                                e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                                // The label is the dictionary key followed by Unit, drawn in a
                                // 60-pixel column that starts after the sample line and its gap.
                                e.Graphics.DrawString(string.Format("{0}{1}",
                                p.Key,
                                this.unit),
                                font,
                                brush,
                                new Rectangle(this.leftMargin + this.lineLength + this.lineTextSpace,
                                    i * RowHeight,
                                    this.unitWidth,
                                    RowHeight),
                                strFormat);

                                e.Graphics.EndContainer(s);
                            }
                        }

                        // Exact equality works because a click assigns Thick directly from a
                        // dictionary value; with the initial Thick of 1.0, the 0.75 row carries
                        // the icon.
                        if (p.Value == this.Thick)
                        {
                            DrawHelper.DrawImage(e.Graphics,
                                StrSelected,
                                new Rectangle(this.Width - selectedWidth,
                                    i * RowHeight,
                                    selectedWidth,
                                    RowHeight),
                                ContentAlignment.MiddleLeft);
                        }

                        i++;
                    }
                }
            }

        }
        #endregion

        /// <summary>
        /// Keys are the displayed labels and values are the pen widths, each value being four
        /// thirds of its key, rounded. Keys must be unique, because Add throws on a duplicate.
        /// </summary>
        private void InitLines()
        {
            this.lines.Clear();
            this.lines.Add(0.25f, 0.33f);
            this.lines.Add(0.5f, 0.67f);
            this.lines.Add(0.75f, 1.00f);
            this.lines.Add(1.00f, 1.33f);
            this.lines.Add(1.50f, 2.00f);
            this.lines.Add(2.25f, 3.00f);
            this.lines.Add(3.00f, 4.00f);
            this.lines.Add(4.50f, 6.00f);
            this.lines.Add(6.00f, 8.00f);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fixes the plate at 216 by 243 by giving the minimum, maximum and actual size the same
        /// value; the height equals nine rows of RowHeight.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.MaximumSize = new Size(216, 243);
            this.MinimumSize = new Size(216, 243);
            this.Name = "LineWidthPlate";
            this.Size = new Size(216, 243);
            this.ResumeLayout(false);
        }
    } 
} 
