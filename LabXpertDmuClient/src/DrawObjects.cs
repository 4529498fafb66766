using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Defines a particular type of object that can be drawn.
    /// </summary>
    /// <remarks>
    /// The DrawObject class is an abstract base class that specifies the basic properties and
    /// methods that derived classes must override.
    /// </remarks>
    public abstract class DrawObject
    {
        private bool focused;
        private Color borderColor;
        private Color focusedBorderColor;
        private int borderWidth;
        private int focusedBorderWidth;
        private Color fillColor;
        private Font font = Quavito.Hematology.PublicControls.ThemeManager.Instance.ContentFont;
        private Color focusedFillColor;
        private string text;
        private Color textColor;
        private Color focusedTextColor;

        /// <summary>
        /// Backing field for the custom MouseClick accessors below.
        /// </summary>
        private EventHandler<MouseEventArgs> mouseClick;

        /// <summary>
        /// Initializes a new instance of the DrawObject class.
        /// </summary>
        public DrawObject()
        {
        }

        /// <summary>
        /// When implemented in a derived class, creates a duplicate copy of this
        /// DrawObject.
        /// </summary>
        /// <returns>
        /// The newly created DrawObject.
        /// </returns>
        public abstract DrawObject Clone();

        /// <summary>
        /// When implemented in a derived class, returns the bounding box of the
        /// object.
        /// </summary>
        /// <returns>
        /// A Rectangle that represents the DrawObject's bounding box.
        /// </returns>
        public abstract Rectangle GetBoundingBox();

        /// <summary>
        /// Occurs when the object is clicked by the mouse.
        /// </summary>
        public event EventHandler<MouseEventArgs> MouseClick
        {
            // Lock-free subscribe: the combined delegate is stored only if the field still holds
            // the value read. Otherwise it retries with the newer value, so concurrent adds are
            // not lost.
            add
            {
                EventHandler<MouseEventArgs> handler = this.mouseClick;
                EventHandler<MouseEventArgs> oldHandler;
                do
                {
                    oldHandler = handler;
                    EventHandler<MouseEventArgs> newHandler = (EventHandler<MouseEventArgs>)Delegate.Combine(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<MouseEventArgs>>(ref this.mouseClick, newHandler, oldHandler);
                }
                while (handler != oldHandler);
            }
            // Same compare-and-retry loop for unsubscribing.
            remove
            {
                EventHandler<MouseEventArgs> handler = this.mouseClick;
                EventHandler<MouseEventArgs> oldHandler;
                do
                {
                    oldHandler = handler;
                    EventHandler<MouseEventArgs> newHandler = (EventHandler<MouseEventArgs>)Delegate.Remove(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<MouseEventArgs>>(ref this.mouseClick, newHandler, oldHandler);
                }
                while (handler != oldHandler);
            }
        }

        #region Properties

        /// <summary>
        /// Gets or sets a value that controls whether a DrawObject is highlighted.
        /// </summary>
        /// <value>
        /// true to draw the DrawObject highlighted; otherwise, false.
        /// </value>
        public bool Focused
        {
            get { return this.focused; }
            set { this.focused = value; }
        }

        /// <summary>
        /// Gets or sets the color of the border of a DrawObject.
        /// </summary>
        /// <value>
        /// A Color that represents the color of the border of a DrawObject.
        /// </value>
        public Color BorderColor
        {
            get { return this.borderColor; }
            set { this.borderColor = value; }
        }

        /// <summary>
        /// Gets or sets the color used to draw the border of a highlighted DrawObject.
        /// </summary>
        /// <value>
        /// The Color that represents the color used to draw the border of a
        /// highlighted DrawObject.
        /// </value>
        public Color FocusedBorderColor
        {
            get { return this.focusedBorderColor; }
            set { this.focusedBorderColor = value; }
        }
        /// <summary>
        /// Gets or sets the width of the border of the drawing object.
        /// </summary>
        /// <value>An integer that represents the width of the border.</value>
        public int BorderWidth
        {
            get { return this.borderWidth; }
            set { this.borderWidth = value; }
        }

        /// <summary>
        /// Gets or sets the highlighted width of the border of the drawing object.
        /// </summary>
        /// <value>An integer that represents the width of the border.</value>
        public int FocusedBorderWidth
        {
            get { return this.focusedBorderWidth; }
            set { this.focusedBorderWidth = value; }
        }

        /// <summary>
        /// Gets or sets the fill color of this object.
        /// </summary>
        /// <value>A Color that represents the fill color of this DrawObject.</value>
        public Color FillColor
        {
            get { return this.fillColor; }
            set { this.fillColor = value; }
        }

        /// <summary>
        /// Gets or sets the highlighted fill color of this object.
        /// </summary>
        /// <value>A Color that represents the highlighted fill color of this DrawObject.</value>
        public Color FocusedFillColor
        {
            get { return this.focusedFillColor; }
            set { this.focusedFillColor = value; }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>A string that represents the text drawn within the drawing object.</value>
        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }
        /// <summary>
        /// Gets or sets the text color.
        /// </summary>
        /// <value>A Color that represents the text color.</value>
        public Color TextColor
        {
            get { return this.textColor; }
            set { this.textColor = value; }
        }

        /// <summary>
        /// Gets or sets the highlighted text color.
        /// </summary>
        /// <value>A Color that represents the highlighted text color.</value>
        public Color FocusedTextColor
        {
            get { return this.focusedTextColor; }
            set { this.focusedTextColor = value; }
        }

        /// <summary>
        /// Gets or sets the font for the drawing object text.
        /// </summary>
        /// <value>A Font that represents the font for the drawing object text.</value>
        public Font Font
        {
            get { return this.font; }
            set { this.font = value; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// When overridden in a derived class, draws the DrawObject using the
        /// provided Graphics object.
        /// </summary>
        /// <param name="g">The Graphics used to draw the object. </param>
        public virtual void Draw(Graphics g) { }
        /// <summary>
        /// When overridden in a derived class, specifies whether the point is inside
        /// the DrawObject.
        /// </summary>
        /// <param name="point">The point to be checked.</param>
        /// <returns>
        /// 0, if the point is inside the DrawObject; otherwise, -1.
        /// </returns>
        public virtual int HitTest(Point point) { return -1; }

        /// <summary>
        /// When overridden in a derived class, specifies whether the DrawObject and
        /// the specified rectangle intersect.
        /// </summary>
        /// <param name="rect">The rectangle to be checked. </param>
        /// <returns>
        /// true, if the DrawObject and the rectangle intersect; otherwise, false.
        /// </returns>
        public virtual bool IntersectsWith(Rectangle rect) { return false; }

        /// <summary>
        /// When overridden in a derived class, normalizes the drawing region (width and height are positive).
        /// </summary>
        public virtual void Normalize() { }

        /// <summary>
        /// Raises the MouseClick event. This
        /// method is called when the mouse is clicked over this object.
        /// </summary>
        /// <param name="e">Mouse up event.</param>
        internal void OnMouseClick(MouseEventArgs e)
        {
            // Reading into a local first means a concurrent unsubscribe cannot null the field
            // between the check and the call.
            EventHandler<MouseEventArgs> eventHander = this.mouseClick;
            if (eventHander != null)
            {
                eventHander(this, e);
            }
        }

        /// <summary>
        /// Specifies whether the point is inside the object.
        /// </summary>
        /// <param name="pointscroll">The point to be checked.</param>
        /// <returns>
        /// true, if the point is inside the object; otherwise, false.
        /// </returns>
        protected virtual bool PointInObject(Point pointscroll) { return false; }

        /// <summary>
        /// Fills the fields of the specified DrawObject with the values of the fields
        /// of this instance.
        /// </summary>
        /// <param name="drawObject">The drawObject whose fields are to be filled. </param>
        protected void FillDrawObjectFields(DrawObject drawObject)
        {
            // Only these fields are copied. The focused colours and focused border width keep
            // their defaults on the target.
            drawObject.focused = this.focused;
            drawObject.borderColor = this.borderColor;
            drawObject.borderWidth = this.borderWidth;
            drawObject.fillColor = this.fillColor;
            drawObject.text = this.text;
            drawObject.textColor = this.textColor;
            // Each copy gets its own font, so disposing one object's font leaves the other usable.
            drawObject.font = font == null ? null : (Font)font.Clone();
        }
        #endregion
    }

    /// <summary>
    /// Represents a line with x number of points that can be drawn on a client area.
    /// </summary>
    /// <remarks>
    /// The DrawLine class draws a straight line with x number of points connecting
    /// them on a client area. The line appearance can be adjusted by setting
    /// the line colors and the line width properties.
    /// </remarks>
    public class DrawLine : DrawObject
    {
        /// <summary>
        /// Initializes a new instance of the DrawLine class.
        /// </summary>
        public DrawLine()
            : this(0, 0, 1, 0)
        {
        }

        /// <summary>
        /// Both constructors leave exactly two points here. Many points are only possible through
        /// the Points setter.
        /// </summary>
        private List<Point> points = new List<Point>();
        /// <summary>
        /// Gets or sets the collection of points for the DrawLine.
        /// </summary>
        /// <value>
        /// A collection of points that represents the points of the DrawLine.
        /// </value>
        public List<Point> Points
        {
            get { return this.points; }
            // Replacing the list drops the cached hit-test geometry. Editing the returned list in
            // place does not, so hit tests keep using the old shape.
            set { points = value; Invalidate(); }
        }

        /// <summary>
        /// TextData 矩阵任意点代表的显示数据内容。
        /// </summary>
        private DrawLineTextData[,] textData = new DrawLineTextData[0, 0];
        /// <summary>
        /// Indexed [row, column]. Rows are 20 px apart and columns are laid out left to right.
        /// Every cell must be non-null, because Draw reads its Text and Color.
        /// </summary>
        public DrawLineTextData[,] TextData
        {
            get { return this.textData; }
            set { textData = value; }
        }

        /// <summary>
        /// Initializes a new instance of the DrawLine class.
        /// </summary>
        /// <param name="x1">The x coordinate of the first point.</param>
        /// <param name="y1">The y coordinate of the first point.</param>
        /// <param name="x2">The x coordinate of the second point.</param>
        /// <param name="y2">The y coordinate of the second point.</param>
        public DrawLine(int x1, int y1, int x2, int y2)
        {
            points.Clear();
            points.Add(new Point(x1, y1));
            points.Add(new Point(x2, y2));
        }

        /// <summary>
        /// Creates a duplicate copy of this DrawLine.
        /// </summary>
        /// <returns>
        /// The newly created DrawLine.
        /// </returns>
        public override DrawObject Clone()
        {
            // The default constructor adds two placeholder points, which the copied list then
            // replaces.
            DrawLine ret = new DrawLine();
            ret.points = new List<Point>(this.points);
            ret.textData = (DrawLineTextData[,])this.textData.Clone();

            FillDrawObjectFields(ret);
            return ret;
        }
        /// <summary>
        /// Draws the DrawLine using the provided Graphics object.
        /// </summary>
        /// <param name="g">The Graphics used to draw the object. </param>

        public override void Draw(Graphics g)
        {
            GraphicsContainer gc = g.BeginContainer();
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (Pen drawLinePen = new Pen(this.BorderColor, this.BorderWidth))
            {
                // Every segment except the last is drawn without a cap. The last one is drawn
                // below with the arrow cap so only the line end gets an arrowhead.
                for (int i = 0; i < points.Count - 2; i++)
                {
                    g.DrawLine(drawLinePen, points[i], points[i + 1]);
                }

                if (points.Count >= 2)
                {
                    // Cap coordinates are in pen-width units. The tip is at 0.6 and the base is 4
                    // units wide, 4 back. With an 8 px pen the head is 32 px wide and about 37 px
                    // long.
                    PointF[] pointF ={
                                          new PointF(2, -4),   
                                          new PointF(0, 0.6F), 
                                          new PointF(-2, -4) };
                    using (System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath())
                    {
                        gp.AddPolygon(pointF);
                        using (System.Drawing.Drawing2D.CustomLineCap cup = new System.Drawing.Drawing2D.CustomLineCap(gp, null))
                        {
                            drawLinePen.CustomEndCap = cup;
                            g.DrawLine(drawLinePen, points[points.Count - 2], points[points.Count - 1]);
                        }
                    }
                }
            }
            #region 绘制文本内容
            {
                Size lblSize = Size.Empty;
                // Dimension 0 is rows and dimension 1 is columns. The block is rows × 20 px tall.
                int plots = textData.GetLength(0);
                int blocks = textData.GetLength(1);
                lblSize.Height = plots * 20;
                // First pass: each column is as wide as its widest measured text plus 10 px
                // padding. The sum is the block width.
                for (int i = 0; i < blocks; i++)
                {
                    int maxwid = 0;
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    for (int j = 0; j < plots; j++)
                    {
                        DrawLineTextData td = textData[j, i];
                        SizeF size = g.MeasureString(td.Text, this.Font);
                        maxwid = Math.Max((int)size.Width, maxwid);
                    }
                    lblSize.Width += 10 + maxwid;
                }
                // When the first segment is level within 2 px, the block is raised so its bottom
                // rests on the line.
                bool alignbottom = points.Count >= 2 && Math.Abs(points[0].Y - points[1].Y) <= 2;
                // This needs at least two points even when TextData is empty, because points[0]
                // and points[1] are read.
                int y = points[0].Y;
                if (alignbottom)
                    y -= lblSize.Height;
                int x = points[0].X;
                // A line that runs leftward by more than 2 px puts the block to the left of its
                // start, with a 10 px gap. Otherwise it starts 10 px to the right.
                bool trailing = points[0].X > points[1].X + 2;
                x += trailing ? -lblSize.Width - 10 : 10;
                // Second pass draws each column, then steps x by the same width the first pass
                // measured for it.
                for (int i = 0; i < blocks; i++)
                {
                    int wid = 0;
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    for (int j = 0; j < plots; j++)
                    {
                        DrawLineTextData td = textData[j, i];
                        int tx = x, ty = y + j * 20;
                        SizeF size = g.MeasureString(td.Text, this.Font);
                        wid = Math.Max((int)size.Width, wid);
                        using (SolidBrush strBrush = new SolidBrush(td.Color))
                        {
                            g.DrawString(td.Text, this.Font, strBrush, new PointF(tx, ty));
                        }
                    }
                    x += 10 + wid;
                }
            }
            #endregion
            g.EndContainer(gc);
        }

        /// <summary>
        /// Specifies whether the point is inside the DrawLine.
        /// </summary>
        /// <param name="point">The point to be checked.</param>
        /// <returns>
        /// 0, if the point is inside the DrawObject; otherwise, -1.
        /// </returns>
        public override int HitTest(Point point)
        {
            if (this.PointInObject(point))
            {
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Specifies whether the DrawLine and the specified rectangle intersect.
        /// </summary>
        /// <param name="rect">The rectangle to be checked. </param>
        /// <returns>
        /// true, if the DrawLine and the rectangle intersect; otherwise, false.
        /// </returns>
        public override bool IntersectsWith(Rectangle rect)
        {
            // The hit-test region is built lazily and reused until Invalidate clears it.
            this.CreateObjects();
            return this.AreaRegion.IsVisible(rect);
        }

        /// <summary>
        /// Returns the bounding box of the DrawLine.
        /// </summary>
        /// <returns>
        /// A Rectangle that represents the DrawObject's bounding box.
        /// </returns>
        public override Rectangle GetBoundingBox()
        {
            // The box covers only the points, not the pen width, the arrowhead or the text block.
            return GetNotmalizedRectangle(points);
        }
        #region 静态帮助方法
        /// <summary>
        /// 返回一定数量的点集的正规化矩形。
        /// </summary>
        /// <param name="pointsList">包含一定数量的点集；</param>
        /// <returns>返回指定的点集的正规化矩形。</returns>
        public static Rectangle GetNotmalizedRectangle(List<Point> pointsList)
        {
            // Needs at least one point. An empty list throws here.
            int x1 = pointsList[0].X, y1 = pointsList[0].Y, x2 = pointsList[0].X, y2 = pointsList[0].Y;
            for (int i = 1; i < pointsList.Count; i++)
            {
                x1 = Math.Min(pointsList[i].X, x1);
                y1 = Math.Min(pointsList[i].Y, y1);
                x2 = Math.Max(pointsList[i].X, x2);
                y2 = Math.Max(pointsList[i].Y, y2);
            }
            return Rectangle.FromLTRB(x1, y1, x2, y2);
        }
        #endregion
        /// <summary>
        /// Specifies whether the point is inside the DrawLine.
        /// </summary>
        /// <param name="point">The point to be checked.</param>
        /// <returns>
        /// true, if the point is inside the DrawLine; otherwise, false.
        /// </returns>
        protected override bool PointInObject(Point point)
        {
            this.CreateObjects();
            return this.AreaRegion.IsVisible(point);
        }

        private GraphicsPath areaPath;
        /// <summary>
        /// Gets or sets the GraphicsPath object chich stores the complete area
        /// of the DrawLine.
        /// </summary>
        /// <value>
        /// A GraphicsPath object that stores the complete area of the DrawLine.
        /// </value>
        /// <remarks>
        /// The AreaPath property specifies a GraphicsPath object that stores the
        /// complete area of the DrawLine, based on the coordinates of the DrawLine
        /// and the width of the DrawObject pen.
        /// </remarks>
        protected GraphicsPath AreaPath
        {
            get { return this.areaPath; }
            set { this.areaPath = value; }
        }

        private Pen areaPen;
        /// <summary>
        /// Gets or sets the Pen object which specifies the area to be included
        /// in the DrawLine object.
        /// </summary>
        /// <value>
        /// A Pen object which specifies the area to be included in the DrawLine object.
        /// </value>
        /// <remarks>
        /// The AreaPen property specifies a Pen object which specifies the area to be
        /// included in the DrawLine object.
        /// </remarks>
        protected Pen AreaPen
        {
            get { return this.areaPen; }
            set { this.areaPen = value; }
        }

        private Region areaRegion;
        /// <summary>
        /// Gets or sets the interior area of the DrawLine.
        /// </summary>
        /// <value>
        /// A Region object which represents the interior area of the DrawLine.
        /// </value>
        /// <remarks>
        /// The AreaRegion property specifies the interior area of the DrawLine.
        /// </remarks>
        protected Region AreaRegion
        {
            get { return this.areaRegion; }
            set { this.areaRegion = value; }
        }

        /// <summary>
        /// Invalidates the defining area of the DrawLine.
        /// </summary>
        /// <remarks>
        /// The Invalidate method serves as an intermediate function that forces the area
        /// of the DrawLine to be recalculated by disposing all internally defined
        /// members.
        /// </remarks>
        protected void Invalidate()
        {
            // Disposes the cached path, pen and region so the next CreateObjects rebuilds them
            // from the current points.
            if (this.AreaPath != null)
            {
                this.AreaPath.Dispose();
                this.AreaPath = null;
            }
            if (this.AreaPen != null)
            {
                this.AreaPen.Dispose();
                this.AreaPen = null;
            }
            if (this.AreaRegion != null)
            {
                this.AreaRegion.Dispose();
                this.AreaRegion = null;
            }
        }

        /// <summary>
        /// Creates the internal objects required for the method calculations and
        /// initializes them with the appropriate information.
        /// specifies the interior area of the DrawLine.
        /// </summary>
        /// <remarks>
        /// This method is called by the hit-testing routine of the DrawLine to make sure
        /// that the internal objects required for the method calculations have been created and
        /// initialized with the appropriate information.
        /// </remarks>
        protected virtual void CreateObjects()
        {
            // Once built, the cached area is kept. A later BorderWidth change does not alter it
            // until Invalidate runs.
            if (this.AreaPath != null)
            {
                return;
            }
            // Six pixels wider than the drawn line gives 3 px of click slack on each side. An 8 px
            // line becomes a 14 px band.
            this.AreaPen = new Pen(Color.Black, this.BorderWidth + 6F);
            this.AreaPath = new GraphicsPath();
            for (int i = 0; i < points.Count - 1; i++)
            {
                this.AreaPath.AddLine(points[i], points[i + 1]);
            }
            // Widen turns the centre line into the outline the pen would cover, so the region
            // holds the full band.
            this.AreaPath.Widen(this.AreaPen);
            this.AreaRegion = new Region(this.AreaPath);
        }
    }

    /// <summary>
    /// Draws one straight segment with an optional built-in arrowhead. It has no TextData block and
    /// no custom cap.
    /// </summary>
    public class DrawLineEx : DrawLine
    {
        public DrawLineEx(int x1, int y1, int x2, int y2): base(x1, y1, x2, y2)
        {

        }

        public bool IsArrow { get; set; }

        public override DrawObject Clone()
        {
            DrawLineEx ret = new DrawLineEx(0, 0, 1, 0);
            ret.Points = new List<Point>(this.Points);
            ret.TextData = (DrawLineTextData[,])this.TextData.Clone();
            ret.IsArrow = this.IsArrow;

            FillDrawObjectFields(ret);
            return ret;
        }

        public override void Draw(Graphics g)
        {
            // Only a two-point line is drawn. Any other point count draws nothing.
            if (Points.Count == 2)
            {
                GraphicsContainer gc = g.BeginContainer();
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                using (Pen drawLinePen = new Pen(this.BorderColor, this.BorderWidth))
                {
                    if (IsArrow)
                    {
                        // The arrowhead goes at Points[1], the end of the line.
                        drawLinePen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                    }

                    g.DrawLine(drawLinePen, Points[0], Points[1]);
                }
                g.EndContainer(gc);
            }
        }
    }
}
