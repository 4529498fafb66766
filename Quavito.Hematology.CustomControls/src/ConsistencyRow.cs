using System;
using System.Collections.Generic;
using System.Drawing;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System.Drawing.Drawing2D;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// This is used to represent a param that will draw a line and draw the param name in the ConsistencyGraphCtrl.
    /// One should call the Paint methord after created.
    /// </summary>
    public class ConsistencyRow
    {
        #region The Constant
        /// <summary>
        /// Must match ConsistencyColumn.OneDateDrawRectHeight, since rows start below the date band
        /// and the zebra fill starts at that same depth.
        /// </summary>
        public const int OneDateDrawRectHeight = 85;
        /// <summary>
        /// Row layout in pixels: a 22-pixel border, 110 from the 1.2 line down to the target, 110
        /// from the target down to the -1.2 line, then another 22-pixel border. So 22 + 110 + 110 +
        /// 22 = 264 = OneParamDrawRectHeight, and a value v lies 110 * v / 1.2 pixels from the
        /// target line.
        /// </summary>
        public const float MaxOutOfControlLineValuePositive = 1.2f;
        public const float MaxOutOfControlLineValueNegative = -1.2f;
        public const float LimitLineValue = 1.0f;
        public const int MaxLimit2TargetHeight = 110;
        public const int Border2MaxLimitHeight = 22;
        /// <summary>
        /// The height of the drawn rectangle of one param.
        /// </summary>
        public const int OneParamDrawRectHeight = 264;

        /// <summary>
        /// The width of the drawn rectangle of one param name.
        /// </summary>
        public const int OneParamDrawRectWidth = 65;

        #endregion

        #region variables

        /// <summary>
        /// The current row index of the consistency line.
        /// </summary>
        int rowIndex = -1;

        readonly private ConsistencyRowDrawData consistencyRowDrawData = new ConsistencyRowDrawData();

        /// <summary>
        /// The most left rect draw brush color
        /// </summary>
        private Color defaultBlackColor = Color.Black;

        /// <summary>
        /// Built once in the constructor; the property hands out this same list.
        /// </summary>
        List<ConsistencyLine> consistencyLines = new List<ConsistencyLine>();

        /// <summary>
        /// The brush color of the target line
        /// </summary>
        private Color TargetLineColor = Color.Black;

        /// <summary>
        /// Width of the target line brush.
        /// </summary>
        private float TargetLineWidth = 1;

        /// <summary>
        /// The brush color of the l1 line
        /// </summary>
        private Color L1LineColor = Color.Green;

        /// <summary>
        /// Width of the l1 line brush.
        /// </summary>
        private float L1LineWidth = 1;

        /// <summary>
        /// The brush color of the l2 line
        /// </summary>
        private Color L2LineColor = Color.Orange;

        /// <summary>
        /// Width of the l2 line brush.
        /// </summary>
        private float L2LineWidth = 1;

        /// <summary>
        /// The brush color of the OutOfControl line
        /// </summary>
        private Color LimitLineColor = Color.Red;

        /// <summary>
        /// Width of the limit line brush.
        /// </summary>
        private float LimitLineWidth = 1f;


        /// <summary>
        /// The brush color of the MaxOutOfControl line
        /// </summary>
        private Color MaxOutOfControlLineColor = Color.FromArgb( 0xCC, 0xCC, 0xCC );

        /// <summary>
        /// Width of the MaxOutOfControl line brush.
        /// </summary>
        private float MaxOutOfControlLineWidth = 1f;

        /// <summary>
        /// The brush Color which draw the seperate rect between each param rect
        /// </summary>
        private Color SeperateRectBackGroundColor = Color.FromArgb( 0xFF, 0xFF, 0xFF );

        #endregion

        /// <summary>
        /// construct a consisttency graph row
        /// </summary>
        /// <param name="srcCurrentRowIndex"></param>
        /// <param name="srcConsistencyRowDrawData"></param>
        public ConsistencyRow( int srcCurrentRowIndex, ConsistencyRowDrawData srcConsistencyRowDrawData )
        {
             // Draw data is required before the instrument lines can be built from it.
             if ( null == srcConsistencyRowDrawData )
            {
                throw new ArgumentNullException( "srcConsistencyRowDrawData" );
            }

            rowIndex = srcCurrentRowIndex;
            consistencyRowDrawData = srcConsistencyRowDrawData;

            consistencyLines.Clear();
            // One line per instrument pair, in list order, built from each pair's First; later
            // lines are drawn over earlier ones.
            consistencyRowDrawData.InstrumentSerialNoPairs.ForEach(
                s => { consistencyLines.Add(new ConsistencyLine( s.First, rowIndex )); } );

        }

        #region Properties


        /// <summary>
        /// The current row index for this consistency row
        /// </summary>
        public int RowIndex
        {
            get { return rowIndex; }
        }

        /// <summary>
        /// The data (include the instrument serial no & unit) used to draw the ConsistencyLine
        /// </summary>
        public List<ConsistencyLine> ConsistencyLines
        {
            get { return consistencyLines; }
        }

        /// <summary>
        /// The draw data for one consistency line
        /// </summary>
        public ConsistencyRowDrawData RowDrawData
        {
            get { return consistencyRowDrawData; }
        }

        #endregion

        #region public method
        /// <summary>
        /// To draw all the points and line in the rectangle which the curve region.
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="brush"></param>
        /// <param name="consistencyDrawNeededData"></param>
        public void Paint( Graphics graphics, SolidBrush brush, Pen pen,
            List<ConsistencyDrawNeededData> consistencyDrawNeededData, Rectangle curveDrawRect, int scrollValueH,
            int scrollValueV, List<ConsistencyLegendData> consistencyDrawLegend )
        {
            // Curve overload: only the data list is checked; graphics, brush and pen are used as
            // passed.
            if ( null == consistencyDrawNeededData )
            {
                throw new ArgumentNullException( "consistencyDrawNeededData" );
            }

            // Each paint refilters every line against the data passed in before drawing, so the
            // curves follow the latest list for this parameter.
            PrepareConsistencyDrawPointData( consistencyDrawNeededData );

            DrawConsistencyCurveLine( graphics, brush, pen, consistencyDrawLegend, scrollValueH,
                scrollValueV, curveDrawRect);
        }

        /// <summary>
        /// To draw the param name rectangle and the seperate line.
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="brush"></param>
        /// <param name="leftRect"></param>
        /// <param name="scrollValueV"></param>
        public void Paint( Graphics graphics, SolidBrush brush, Pen pen, Font rowFont, Rectangle leftRect, 
            Rectangle curveDrawRect, int scrollValueV )
        {
            // Frame overload: draws the parameter name, the border bands and the reference lines
            // for this row.
            if ( null == graphics )
            {
                throw new ArgumentNullException( "graphics" );
            }

            if ( null == pen )
            {
                throw new ArgumentNullException( "pen" );
            }

            if ( null == brush )
            {
                throw new ArgumentNullException( "brush" );
            }

            if ( null == rowFont )
            {
                throw new ArgumentNullException( "rowFont" );
            }
            // Order matters: the white border bands go down before the reference lines so the
            // lines are painted over them.
            DrawParamName( graphics, brush, rowFont, leftRect, scrollValueV );
            DrawSperateRectBetweenParam( graphics, brush, curveDrawRect, scrollValueV );
            DrawSeparateLineH( graphics, brush, pen, rowFont, curveDrawRect, leftRect, scrollValueV );
        }

        #endregion

        #region seperate draw rectange

        /// <summary>
        /// Draws the param name.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="leftRectClip">The left rect clip.</param>
        /// <param name="scrollValueV">The scroll value V.</param>
        private void DrawParamName( Graphics graphics, SolidBrush brush, Font rowFont,
            RectangleF leftRectClip, int scrollValueV )
        {
            // The container restores clip, smoothing mode and text hint in the finally block, even
            // when drawing throws.
            GraphicsContainer container = graphics.BeginContainer();
            try
            {
                try
                {
                    Point startPoint = CalculateCurrentRowStartPoint( rowIndex, scrollValueV );
                    Size drawSize = new Size( OneParamDrawRectWidth, OneParamDrawRectHeight );
                    graphics.Clip = new Region( leftRectClip );
                    graphics.SmoothingMode = SmoothingMode.HighQuality;
                    graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    brush.Color = defaultBlackColor;

                    using ( StringFormat format = new StringFormat() )
                    {
                        // Far alignment puts the name against the right edge of the 65-pixel
                        // column, next to the curve area, centred in the 264-pixel row height.
                        format.Alignment = StringAlignment.Far;
                        format.LineAlignment = StringAlignment.Center;
                        // The bold copy is disposed after drawing; rowFont itself stays with the
                        // caller.
                        using ( Font newRowFont = new Font(rowFont, FontStyle.Bold) )
                        {
                            graphics.DrawString(
                                consistencyRowDrawData.ParamNamePair.ParamShowName, newRowFont, brush, new Rectangle(startPoint, drawSize), format );
                        }

                    }
                }
                catch ( Exception ex )
                {
                    // Non-critical exceptions are logged and swallowed so one failed part does not
                    // stop the rest of the paint.
                    GenericLogger<ExceptionLogger>.RecordInfo( ex );
                    if ( ExceptionHelper.IsCritialException( ex ) )
                    {
                        throw;
                    }
                }
            }
            finally
            {
                graphics.EndContainer( container );
            }
        }


        /// <summary>
        /// Draws the rect that seperate the param rect.
        /// Between the either param it has a rectangle to seperate the different param.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="curveDrawRectClip">The curve draw rect clip.</param>
        /// <param name="scrollValueV">The scroll value V.</param>
        private void DrawSperateRectBetweenParam( Graphics graphics, SolidBrush brush, Rectangle curveDrawRectClip, int scrollValueV )
        {
            GraphicsContainer container = graphics.BeginContainer();
            try
            {
                try
                {
                    graphics.Clip = new Region( curveDrawRectClip );
                    Point startPoint = CalculateCurrentRowStartPoint( rowIndex, scrollValueV );
                    brush.Color = SeperateRectBackGroundColor;
                    // The band spans the name column plus the curve width from the 3-pixel left
                    // margin, but only the part inside the curve clip is painted.
                    int width = OneParamDrawRectWidth + curveDrawRectClip.Width;
                    int height = Border2MaxLimitHeight;

                    int upRectLeft = startPoint.X;
                    int upRectTop = startPoint.Y;
                    Rectangle upRect = new Rectangle( upRectLeft, upRectTop, width, height );
                    graphics.FillRectangle( brush, upRect );

                    int downRectLeft = startPoint.X;
                    // The lower band fills the last 22 pixels of the row, from row top + 242 to +
                    // 264; the upper band fills the first 22.
                    int downRectTop = startPoint.Y + OneParamDrawRectHeight - Border2MaxLimitHeight;
                    Rectangle downRect = new Rectangle( downRectLeft, downRectTop, width, height );
                    graphics.FillRectangle( brush, downRect );
                }
                catch ( Exception ex )
                {
                    GenericLogger<ExceptionLogger>.RecordInfo( ex );
                    if ( ExceptionHelper.IsCritialException( ex ) )
                    {
                        throw;
                    }
                }
            }
            finally
            {
                graphics.EndContainer( container );
            }
        }

        /// <summary>
        /// Draws the separate line H.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="brush">The trush.</param>
        /// <param name="pen">The pen.</param>
        /// <param name="rowFont">The row font.</param>
        /// <param name="curveDrawRectClip">The curve draw rect.</param>
        /// <param name="leftRectClip">The left rect.</param>
        /// <param name="scrollValueV">The scroll value V.</param>
        private void DrawSeparateLineH( Graphics graphics, SolidBrush brush, Pen pen, Font rowFont,
            Rectangle curveDrawRectClip, Rectangle leftRectClip, int scrollValueV )
        {
            // No container here; each helper opens its own, so a clip set by one does not carry
            // into the next.
            try
            {
                // The lines are drawn in this order, so where two coincide the later one is on
                // top. L1 and L2 come from the draw data; the limit and maximum lines come from
                // the constants 1.0 and 1.2.
                Point rowStartPoint = CalculateCurrentRowStartPoint( rowIndex, scrollValueV );

                //Draw Target Line
                DrawTargetLine(graphics, pen, rowStartPoint, curveDrawRectClip);

                //Draw L1 Line
                DrawReferenceLine(graphics, brush, pen, rowFont, L1LineColor, 
                    L1LineWidth, DashStyle.Dash, rowStartPoint,
                    curveDrawRectClip, leftRectClip, (float)consistencyRowDrawData.L1Value );

                //Draw L2 Line
                DrawReferenceLine(graphics, brush, pen, rowFont, L2LineColor, 
                    L2LineWidth, DashStyle.Dash, rowStartPoint,
                    curveDrawRectClip, leftRectClip, (float)consistencyRowDrawData.L2Value);

                //Draw Out Of Control Line 1.0
                DrawReferenceLine(graphics, brush, pen, rowFont, LimitLineColor, 
                    LimitLineWidth, DashStyle.Dash, rowStartPoint,
                    curveDrawRectClip, leftRectClip, LimitLineValue);

                //Draw Max Out Of Control Line
                DrawReferenceLine(graphics, brush, pen, rowFont, MaxOutOfControlLineColor, 
                    MaxOutOfControlLineWidth, DashStyle.Solid, rowStartPoint, 
                    curveDrawRectClip, leftRectClip, MaxOutOfControlLineValuePositive );
            }
            catch ( Exception ex )
            {
                GenericLogger<ExceptionLogger>.RecordInfo( ex );
                if ( ExceptionHelper.IsCritialException( ex ) )
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Draws the target line.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="pen">The pen.</param>
        /// <param name="rowStartPoint">The start point.</param>
        /// <param name="curveDrawRectClip">The curve draw rect clip.</param>
        private void DrawTargetLine(Graphics graphics, Pen pen, Point rowStartPoint, Rectangle curveDrawRectClip)
        {
            GraphicsContainer container = graphics.BeginContainer();
            try
            {
                try
                {
                    graphics.Clip = new Region( curveDrawRectClip );
                    pen.Color = TargetLineColor;
                    pen.Width = TargetLineWidth;
                    // The shared pen may arrive with any dash style, so it is reset to solid here.
                    pen.DashStyle = DashStyle.Solid;
                    // The target line runs from x = 3 + 65 = 68, the same left edge the columns
                    // use, across the width of the curve area, at row top + 22 + 110 = 132.
                    int beginPointX = rowStartPoint.X + OneParamDrawRectWidth;
                    int beginPointY = rowStartPoint.Y + Border2MaxLimitHeight + MaxLimit2TargetHeight;
                    int endPointX = rowStartPoint.X + OneParamDrawRectWidth + curveDrawRectClip.Width;
                    int endPointY = beginPointY;
                    graphics.DrawLine( pen, beginPointX, beginPointY, endPointX, endPointY );
                }
                catch ( Exception ex )
                {
                    GenericLogger<ExceptionLogger>.RecordInfo( ex );
                    if ( ExceptionHelper.IsCritialException( ex ) )
                    {
                        throw;
                    }
                }
            }
            finally
            {
                graphics.EndContainer( container );
            }
        }

        /// <summary>
        /// Draws the reference line.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="pen">The pen.</param>
        /// <param name="rowFont">The row font.</param>
        /// <param name="color">The color.</param>
        /// <param name="lineWidth">Width of the line.</param>
        /// <param name="dashStyle">The dash style.</param>
        /// <param name="rowStartPoint">The row start point.</param>
        /// <param name="curveDrawRectClip">The curve draw rect clip.</param>
        /// <param name="leftRectClip">The left rect clip.</param>
        /// <param name="limitValue">The limit value.</param>
        private void DrawReferenceLine(Graphics graphics, SolidBrush brush,
            Pen pen, Font rowFont, Color color, float lineWidth, DashStyle dashStyle,
            Point rowStartPoint, Rectangle curveDrawRectClip, Rectangle leftRectClip,
            float limitValue)
        {
            GraphicsContainer container = graphics.BeginContainer();
            try
            {
                try
                {
                    pen.Color = color;
                    pen.Width = lineWidth;
                    pen.DashStyle = dashStyle;
                    // The shared pen and brush keep this colour, width and dash style after the
                    // call.
                    brush.Color = defaultBlackColor;

                    // Offset from the target line in pixels. For 1.0 it is 110 * 1.0 / 1.2 =
                    // 91.67, which puts the lines at row top + 40.33 and + 223.67. For 1.2 it is
                    // 110, which puts them on the border edges at + 22 and + 242. Values above 1.2
                    // go past the border and values above 1.32 past the row top; a negative value
                    // swaps the two lines.
                    float heightOffset = MaxLimit2TargetHeight * limitValue / MaxOutOfControlLineValuePositive;

                    float positiveLineBeginPointX = rowStartPoint.X + OneParamDrawRectWidth;
                    float positiveLineBeginPointY = rowStartPoint.Y + Border2MaxLimitHeight +
                        ( MaxLimit2TargetHeight - heightOffset );
                    float positiveLineEndPointX = rowStartPoint.X + OneParamDrawRectWidth + curveDrawRectClip.Width;
                    float positiveLineEndPointY = positiveLineBeginPointY;
                    // Lines are clipped to the curve area; the clip changes to the left area
                    // before the labels are drawn.
                    graphics.Clip = new Region( curveDrawRectClip );
                    graphics.SmoothingMode = SmoothingMode.HighSpeed;
                    graphics.DrawLine( pen, positiveLineBeginPointX, positiveLineBeginPointY,
                        positiveLineEndPointX, positiveLineEndPointY );

                    float negativeLineBeginPointX = positiveLineBeginPointX;
                    float negativeLineBeginPointY = rowStartPoint.Y + Border2MaxLimitHeight +
                        MaxLimit2TargetHeight + heightOffset;
                    float negativeLineEndPointX = positiveLineEndPointX;
                    float negativeLineEndPointY = negativeLineBeginPointY;
                    graphics.DrawLine( pen, negativeLineBeginPointX, negativeLineBeginPointY,
                        negativeLineEndPointX, negativeLineEndPointY );
                    // F2 gives two decimals with the current culture's separator; the lower label
                    // puts a leading minus in front of this same text.
                    string dataShowString = limitValue.ToString( "F2" );
                    float height = graphics.MeasureString( dataShowString, rowFont ).Height;
                    // The label box is the 65-pixel name column, centred vertically on the line by
                    // taking half the measured text height off its top.
                    PointF shouStartPoint = new PointF( rowStartPoint.X, positiveLineBeginPointY - height / 2 );
                    SizeF showDrawSize = new SizeF( OneParamDrawRectWidth, height );
                    using ( StringFormat format = new StringFormat() )
                    {
                        format.Alignment = StringAlignment.Far;
                        format.LineAlignment = StringAlignment.Center;
                        graphics.Clip = new Region( leftRectClip );
                        graphics.SmoothingMode = SmoothingMode.HighQuality;
                        graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                        graphics.DrawString( dataShowString, rowFont, brush,
                            new RectangleF( shouStartPoint, showDrawSize ), format );
                    }

                    // The second label reuses the left clip, smoothing mode and text hint set for
                    // the first.
                    shouStartPoint = new PointF( rowStartPoint.X, negativeLineBeginPointY - height / 2 );
                    using ( StringFormat format = new StringFormat() )
                    {
                        format.Alignment = StringAlignment.Far;
                        format.LineAlignment = StringAlignment.Center;
                        graphics.DrawString( "-" + dataShowString, rowFont, brush,
                            new RectangleF( shouStartPoint, showDrawSize ), format );

                    }

                }
                catch ( Exception ex )
                {
                    GenericLogger<ExceptionLogger>.RecordInfo( ex );
                    if ( ExceptionHelper.IsCritialException( ex ) )
                    {
                        throw;
                    }
                }
            }
            finally
            {
                graphics.EndContainer( container );
            }

        }

        #endregion

        #region paint Consistency Line
        /// <summary>
        /// Make the points data that used to draw right.
        /// The draw points is different between the sample type(Lot) and QC.
        /// </summary>
        /// <param name="consistencyDrawNeededData"></param>
        private void PrepareConsistencyDrawPointData( List<ConsistencyDrawNeededData> consistencyDrawNeededData )
        {
            consistencyLines.ForEach( l =>
                {
                    l.FilterTheSampleLineDrawPointData( consistencyRowDrawData.ParamNamePair.ParamInternalName,
                        consistencyDrawNeededData );
                } );
        }

        /// <summary>
        /// Draws the consistency curve line.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="pen">The pen.</param>
        /// <param name="consistencyDrawLegend">The consistency draw legend.</param>
        /// <param name="scrollValueH">The scroll value H.</param>
        /// <param name="scrollValueV">The scroll value V.</param>
        /// <param name="curveDrawRect">The curve draw rect.</param>
        private void DrawConsistencyCurveLine( Graphics graphics, SolidBrush brush, Pen pen,
            List<ConsistencyLegendData> consistencyDrawLegend, int scrollValueH, int scrollValueV,
            RectangleF curveDrawRect )
        {
            // The scope is given EndContainer as its release action. Unlike the other draw methods
            // there is no catch here, so exceptions that reach this method pass to the caller.
            using ( new ObjectAccessScope<GraphicsContainer>( graphics.BeginContainer(), c => graphics.EndContainer( c ) ) )
            {
                // All curves of the row share one clip to the curve area.
                graphics.Clip = new Region( curveDrawRect );

                consistencyLines.ForEach( l =>
                {
                    l.DrawConsistencyLine( graphics, brush, pen, consistencyDrawLegend,
                    scrollValueH, scrollValueV, curveDrawRect );
                } );
            }
        }
        #endregion


        #region static funcion

        /// <summary>
        /// To calculate the visible row index range.
        /// </summary>
        /// <param name="visibleHeight">The height of the visible height</param>
        /// <param name="scrollValueV">The scroll values of the vertical scroll bar</param>
        /// <param name="startRowIndex">The start 0-based visible row index</param>
        /// <param name="endRowIndex">The end 0-based visible row index</param>
        public static void GetVisibleRowRange( int visibleHeight, int scrollValueV,
            out int startRowIndex, out int endRowIndex )
        {
            startRowIndex = scrollValueV / ConsistencyRow.OneParamDrawRectHeight;
            // The + 1 takes in a row cut by the bottom edge, so the end index can pass the last
            // row and callers must bound it. For scroll 300 and height 600 the range is 1 to 4.
            endRowIndex = ( scrollValueV + visibleHeight ) / ConsistencyRow.OneParamDrawRectHeight + 1;
        }

        /// <summary>
        /// Check the row is out of visible or not.
        /// </summary>
        /// <param name="currentRowIndex">The current row index that need be check.</param>
        /// <param name="visibleHeight">The height of the visible height</param>
        /// <param name="scrollValueV">The scroll values of the vertical scroll bar</param>
        /// <returns>true: out of visible</returns>
        public static bool CheckRowIsOutOfVisible( int currentRowIndex, int visibleHeight, int scrollValueV )
        {
            int startRowIndex = -1, endRowIndex = -1;
            GetVisibleRowRange( visibleHeight, scrollValueV, out startRowIndex, out endRowIndex );

            // Both ends of the range count as visible.
            if ( currentRowIndex < startRowIndex || currentRowIndex > endRowIndex )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// To calculate the start drawing point for the row
        /// </summary>
        /// <param name="currentRowIndex">Current row index</param>
        /// <param name="scrollValueV">The scroll value of the vertical scroll bar.</param>
        /// <returns>The start point of one row.</returns>
        public static Point CalculateCurrentRowStartPoint( int currentRowIndex, int scrollValueV )
        {
            var left = ConsistencyGraphCtrl.LeftsideW;
            // Rows start below the 85-pixel date band. For index 2 and scroll 100 the top is 85 +
            // 528 - 100 = 513; the left edge is always the 3-pixel margin.
            var top = OneDateDrawRectHeight + currentRowIndex * OneParamDrawRectHeight - scrollValueV;
            return new Point( left, top );
        }

        #endregion
    }
}
