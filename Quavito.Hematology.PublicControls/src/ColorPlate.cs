/*
 * Renders a fixed-size grid of clickable color swatches, optionally followed by one extra row
 * holding a crossed-out no-color square and a caption, and reports the picked color through
 * ColorSelected. The constructor copies the color table and column count, then SetColorPlateSize
 * locks the control to exactly the grid's pixel size. ToPoint and ToIndex map between list indexes
 * and (column, row) cells in row-major order. Mouse movement repaints only when the hovered cell
 * changes, and painting recomputes the hovered cell from the live cursor to draw the highlight
 * ring. A click is turned into a cell by the same arithmetic and resolved by GetBlockColor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class ColorPlate : UserControl
    {
        #region Private Fields

        /// <summary>
        /// Thirteen columns with the 78-entry default table give exactly six full rows.
        /// </summary>
        private const int DefaultColumnCount = 13;
        /// <summary>
        /// Gap in pixels between neighbouring swatches and between the outer swatches and the
        /// control edge; every position and size formula adds it once per cell plus once at the
        /// start.
        /// </summary>
        private int space = 1;
        /// <summary>
        /// Number of one-pixel rings in borderColor that DrawSelectedRectBorder nests between its
        /// two black outlines.
        /// </summary>
        private int borderSize = 2;
        private Color borderColor = Color.White;
        /// <summary>
        /// Pixel size of every swatch; together with space it gives a 21-pixel cell pitch in each
        /// direction.
        /// </summary>
        private Size blockSize = new Size(20, 20);

        private List<Color> colorTable = new List<Color>();
        private Color squareBorderColor = Color.Black;
        private int columnCount;
        private bool isShowNoColor;
        private IContainer components = null;
        private string strNoColor = string.Empty;
        private Font strFont = new Font("Microsoft YaHei", 10);
        /// <summary>
        /// Last color chosen by a click; it is Color.Empty before any click and again after the
        /// no-color row is clicked.
        /// </summary>
        private Color curCoror;
        /// <summary>
        /// Cell (column in X, row in Y) under the cursor at the last mouse move, used only to
        /// detect when the hovered cell changes.
        /// </summary>
        private Point lastMousePos;

        #endregion Private Fields

        #region Public Events

        public event EventHandler<ColorSelectedEventArgs> ColorSelected;

        #endregion Public Events

        #region Protected Methods

        /// <summary>
        /// Disposes the owned caption font as well as the designer container, and nulls the font so
        /// a second Dispose call skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
                if (strFont != null)
                {
                    this.strFont.Dispose();
                    this.strFont = null;
                }
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ColorPlate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "ColorPlate";
            this.Size = new System.Drawing.Size(274, 127);
            this.ResumeLayout(false);

        }
        #endregion

        #region public constructors

        /// <summary>
        /// Uses the built-in 78-color table at 13 columns, which sizes the control to 274 by 127
        /// pixels.
        /// </summary>
        public ColorPlate()
            : this(CreateDefaultColorTable(), DefaultColumnCount)
        {
        }

        /// <summary>
        /// Arguments are validated before any initialization, so an invalid table or column count
        /// throws without building the control.
        /// </summary>
        public ColorPlate(List<Color> srcColorTable, int srcColumnCount)
            : base()
        {
            if (srcColorTable == null)
            {
                throw new ArgumentNullException("srcColorTable");
            }
            if (srcColorTable.Count <= 0)
            {
                throw new ArgumentException("srcColorTable must has more than 0 element.", "srcColorTable");
            }
            if (srcColumnCount <= 0)
            {
                throw new ArgumentException("srcColumnCount must greater than 0.", "srcColumnCount");
            }
            InitializeComponent();
            // Double buffering keeps the full-grid repaint on each hovered-cell change from
            // flickering.
            this.DoubleBuffered = true;
            columnCount = srcColumnCount;
            // The table is copied, so later changes to the caller's list do not reach the plate.
            colorTable = new List<Color>(srcColorTable);
            // Must run after columnCount and colorTable are set, because the size is computed from
            // both.
            this.SetColorPlateSize();
        }

        #endregion public constructors

        #region Public Properties

        public bool IsShowNoColor
        {
            get { return isShowNoColor; }
            set
            {
                isShowNoColor = value;
                // Resizing is needed because turning the option on adds one row of height (21
                // pixels at the default cell size) and turning it off removes it.
                this.SetColorPlateSize();
            }
        }

        public string StrNoColor
        {
            get { return strNoColor; }
            // A null value is stored as an empty string, so the caption passed to DrawString is
            // never null.
            set { strNoColor = value == null ? string.Empty : value; }
        }

        public Color CurColor
        {
            // Returns Color.Empty both before any click and after the no-color row is picked.
            get { return curCoror; }
        }

        #endregion Public Properties

        #region Private Properties

        /// <summary>
        /// Converts the current screen cursor position into a (column, row) cell using the same
        /// 21-pixel pitch as the drawing code; it is read at call time, not taken from a mouse
        /// event. Example: client point (45, 30) gives column (45-1)/21 = 2 and row (30-1)/21 = 1.
        /// </summary>
        private Point CurMousePos
        {
            get
            {
                Point curMousePos = this.PointToClient(Control.MousePosition);
                int row = (curMousePos.Y - space) / (space + blockSize.Height);
                int col = (curMousePos.X - space) / (space + blockSize.Width);
                return new Point(col, row);
            }
        }

        #endregion Private Properties

        #region Protected Methods

        protected virtual void OnColorSelected(ColorSelectedEventArgs args)
        {
            if (ColorSelected != null)
            {
                ColorSelected(this, args);
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point curPos = CurMousePos;
            // Repaints only when the cursor crosses into a different cell, not on every pixel of
            // movement.
            if (lastMousePos != curPos)
            {
                lastMousePos = curPos;
                Invalidate();
            }
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e != null)
            {
                Color colorSelected = Color.Empty;
                // Only a hit on a swatch or on the no-color row updates curCoror and raises the
                // event; clicks anywhere else are ignored.
                if (this.GetBlockColor(e.Location, out colorSelected))
                {
                    curCoror = colorSelected;
                    this.OnColorSelected(new ColorSelectedEventArgs(curCoror));
                }
            }
            base.OnMouseClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (e != null)
            {
                this.DrawColorBlock(e.Graphics);
                // The no-color entry is drawn after the swatches, in the extra row that
                // GetRowCount adds.
                if (isShowNoColor)
                {
                    this.DrawNoColorBlock(e.Graphics);
                }
            }
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Fills every swatch at the position derived from its index via ToPoint, and rings the one
        /// whose cell equals the hovered cell. A single brush is reused and recolored for each
        /// swatch.
        /// </summary>
        private void DrawColorBlock(Graphics graphics)
        {
            if (graphics == null)
            {
                return;
            }
            Color curColor = Color.White;
            Point blockPos = new Point();
            Rectangle rect = new Rectangle();
            Point curMousePos = this.CurMousePos;
            Point rowAndCol = new Point();
            using (SolidBrush brush = new SolidBrush(curColor))
            {
                for (int i = 0; i < colorTable.Count; i++)
                {
                    curColor = colorTable[i];
                    brush.Color = curColor;
                    rowAndCol = this.ToPoint(i);
                    // Example: index 14 with 13 columns is cell (1, 1), so its top-left corner is
                    // (1 + 1*21, 1 + 1*21) = (22, 22).
                    blockPos = new Point(space + rowAndCol.X * (blockSize.Width + space), space + rowAndCol.Y * (blockSize.Height + space));
                    rect = new Rectangle(blockPos, blockSize);
                    graphics.FillRectangle(brush, rect);
                    if (rowAndCol == curMousePos)
                    {
                        // Shrinks by one pixel because DrawRectangle outlines width+1 by height+1
                        // pixels; this keeps the ring inside the 20x20 swatch.
                        Rectangle brushRect = new Rectangle(rect.Location, new Size(rect.Width - 1, rect.Height - 1));
                        DrawSelectedRectBorder(graphics, brushRect);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the no-color entry in the leftmost cell of the last row as an outlined square with
        /// both diagonals, then the caption to its right, then the hover ring if the cursor is
        /// anywhere in that row.
        /// </summary>
        private void DrawNoColorBlock(Graphics graphics)
        {
            if (graphics == null)
            {
                return;
            }
            // With the default table and the no-color row shown this is row 6, at y = 1 + 6*21 =
            // 127.
            Point blockPos = new Point(space, space + (this.GetRowCount() - 1) * (blockSize.Height + space));
            Rectangle rect = new Rectangle(blockPos, new Size(blockSize.Width - 1, blockSize.Height - 1));
            using (Pen pen = new Pen(squareBorderColor))
            {
                graphics.DrawLine(pen, blockPos, new Point(rect.Right, rect.Bottom));
                graphics.DrawLine(pen, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Top));
                graphics.DrawRectangle(pen, rect);
            }

            // With a single column the control is only one cell wide, so there is no room for the
            // caption and it is skipped.
            if (columnCount > 1)
            {
                // The container restores the previous compositing and text-rendering settings at
                // EndContainer, so the quality changes apply to the caption only.
                GraphicsContainer gc = graphics.BeginContainer();
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                Point strPos = new Point(rect.Right + 3 * space, rect.Top + space);
                // The caption box runs from just right of the square to the control's right and
                // bottom edges.
                Rectangle strRect = new Rectangle(strPos.X, strPos.Y, this.Size.Width - strPos.X, this.Size.Height - strPos.Y);
                using (SolidBrush brush = new SolidBrush(Color.Black))
                {
                    graphics.DrawString(strNoColor, strFont, brush, strRect);
                }
                graphics.EndContainer(gc);
            }
            // The whole last row counts as the no-color target, matching GetBlockColor, so
            // hovering any column in it highlights the square.
            if (this.CurMousePos.Y == this.GetRowCount() - 1)
            {
                this.DrawSelectedRectBorder(graphics, rect);
            }
        }

        /// <summary>
        /// Draws nested outlines one pixel apart: black, then borderSize rings in borderColor, then
        /// black again. With the defaults on a 19x19 rectangle: black at 19x19, white at 17x17 and
        /// 15x15, black at 13x13.
        /// </summary>
        private void DrawSelectedRectBorder(Graphics graphics, Rectangle rect)
        {
            if (graphics == null)
            {
                return;
            }
            using (Pen pen = new Pen(Color.Black))
            {
                using (Pen borderPen = new Pen(borderColor))
                {
                    // A copy is counted down so the field keeps its value for the next call.
                    int borderSizeTemp = borderSize;
                    graphics.DrawRectangle(pen, rect);
                    while (borderSizeTemp-- > 0)
                    {
                        rect.Inflate(-1, -1);
                        graphics.DrawRectangle(borderPen, rect);
                    }
                    rect.Inflate(-1, -1);
                    graphics.DrawRectangle(pen, rect);
                }
            }
        }

        /// <summary>
        /// Maps a client point to a cell and looks it up: an index inside the table returns that
        /// swatch's color; otherwise, when the no-color row is shown, any point in the last row
        /// returns Color.Empty with true. Example: (45, 30) gives row 1, column 2, index 15 at 13
        /// columns.
        /// </summary>
        private bool GetBlockColor(Point pos, out Color blockColor)
        {
            int row = (pos.Y - space) / (space + blockSize.Height);
            int col = (pos.X - space) / (space + blockSize.Width);
            int index = this.ToIndex(row, col);
            if (index >= 0 && index < colorTable.Count)
            {
                blockColor = colorTable[index];
                return true;
            }
            // Reached only when the index lies past the table, which always holds in the no-color
            // row because it comes after all color rows.
            if (isShowNoColor && row == this.GetRowCount() - 1)
            {
                blockColor = Color.Empty;
                return true;
            }
            blockColor = Color.Empty;
            return false;
        }

        /// <summary>
        /// Width and height are space plus one 21-pixel pitch per column or row; for 13 columns and
        /// 6 rows that is 274 by 127, and one pitch taller with the no-color row.
        /// </summary>
        private void SetColorPlateSize()
        {
            //处理颜色块的宽度
            int width = space + columnCount * (space + blockSize.Width);

            //计算行数
            int rowCount = this.GetRowCount();
            //处理颜色块的高度
            int height = space + rowCount * (space + blockSize.Height);
            this.Size = new Size(width, height);
            // Setting minimum and maximum to the same size keeps layout from stretching the plate
            // away from its grid.
            this.MaximumSize = new Size(width, height);
            this.MinimumSize = new Size(width, height);
        }

        private int GetRowCount()
        {
            // Ceiling division, so a partly filled last row still counts; e.g. 14 colors at 13
            // columns gives (14+12)/13 = 2 rows.
            int rowCount = (colorTable.Count + columnCount - 1) / columnCount;
            if (!isShowNoColor)
            {
                return rowCount;
            }
            return rowCount + 1;
        }

        private static List<Color> CreateDefaultColorTable()
        {
            List<Color> colorTable = new List<Color>() 
            {
                Color.FromArgb(255, 255, 255),
                Color.FromArgb(000, 000, 000),
                Color.FromArgb(028, 046, 096),
                Color.FromArgb(075, 022, 136),
                Color.FromArgb(173, 000, 153),
                Color.FromArgb(148, 014, 014),
                Color.FromArgb(245, 007, 007),
                Color.FromArgb(255, 191, 000),
                Color.FromArgb(255, 255, 000),
                Color.FromArgb(184, 208, 061),
                Color.FromArgb(051, 153, 051),
                Color.FromArgb(029, 181, 169),
                Color.FromArgb(000, 160, 233),
                Color.FromArgb(236, 236, 236),
                Color.FromArgb(030, 030, 030),
                Color.FromArgb(058, 079, 145),
                Color.FromArgb(095, 055, 158),
                Color.FromArgb(227, 000, 140),
                Color.FromArgb(196, 013, 016),
                Color.FromArgb(250, 060, 060),
                Color.FromArgb(255, 228, 189),
                Color.FromArgb(255, 249, 181),
                Color.FromArgb(225, 240, 163),
                Color.FromArgb(179, 232, 179),
                Color.FromArgb(165, 232, 226),
                Color.FromArgb(184, 230, 255),
                Color.FromArgb(216, 216, 216),
                Color.FromArgb(050, 050, 050),
                Color.FromArgb(093, 117, 189),
                Color.FromArgb(119, 087, 171),
                Color.FromArgb(232, 097, 173),
                Color.FromArgb(196, 076, 078),
                Color.FromArgb(255, 104, 104),
                Color.FromArgb(255, 212, 148),
                Color.FromArgb(255, 246, 133),
                Color.FromArgb(200, 219, 105),
                Color.FromArgb(139, 214, 139),
                Color.FromArgb(113, 209, 204),
                Color.FromArgb(136, 204, 235),
                Color.FromArgb(191, 191, 191),
                Color.FromArgb(070, 070, 070),
                Color.FromArgb(124, 147, 214),
                Color.FromArgb(152, 118, 191),
                Color.FromArgb(247, 146, 203),
                Color.FromArgb(207, 120, 121),
                Color.FromArgb(255, 153, 153),
                Color.FromArgb(219, 161, 079),
                Color.FromArgb(227, 213, 079),
                Color.FromArgb(156, 171, 079),
                Color.FromArgb(096, 168, 096),
                Color.FromArgb(046, 153, 146),
                Color.FromArgb(075, 172, 214),
                Color.FromArgb(165, 165, 165),
                Color.FromArgb(090, 090, 090),
                Color.FromArgb(156, 175, 230),
                Color.FromArgb(186, 160, 212),
                Color.FromArgb(255, 186, 225),
                Color.FromArgb(235, 161, 162),
                Color.FromArgb(255, 189, 189),
                Color.FromArgb(186, 117, 022),
                Color.FromArgb(189, 175, 24),
                Color.FromArgb(111, 125, 42),
                Color.FromArgb(063, 117, 063),
                Color.FromArgb(020, 110, 104),
                Color.FromArgb(020, 109, 150),
                Color.FromArgb(130, 130, 130),
                Color.FromArgb(110, 110, 110),
                Color.FromArgb(197, 208, 240),
                Color.FromArgb(219, 204, 235),
                Color.FromArgb(255, 221, 240),
                Color.FromArgb(245, 200, 201),
                Color.FromArgb(255, 219, 219),
                Color.FromArgb(122, 078, 016),
                Color.FromArgb(143, 132, 14),
                Color.FromArgb(081, 88, 043),
                Color.FromArgb(018, 059, 33),
                Color.FromArgb(013, 069, 65),
                Color.FromArgb(000, 072, 105),
            };
            return colorTable;
        }

        /// <summary>
        /// Row-major index; the inverse of ToPoint.
        /// </summary>
        private int ToIndex(int row, int col)
        {
            return row * columnCount + col;
        }

        /// <summary>
        /// Returns X as the column and Y as the row, the same layout as CurMousePos, so the two can
        /// be compared directly.
        /// </summary>
        private Point ToPoint(int index)
        {
            int row = index / columnCount;
            int col = index % columnCount;
            return new Point(col, row);
        }

        #endregion Private Methods
    }
}
