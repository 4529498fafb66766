using System;
using System.Drawing;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System.Drawing.Drawing2D;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// This is used to represent a column of the ConsistencyGraphCtrl graph.
    /// </summary>
    public class ConsistencyColumn
    {
        #region The constants
        public const int Point2PointSpaceH = 50;
        /// <summary>
        /// The height of the drawn rectangle of one date label.
        /// </summary>
        public const int OneDateDrawRectHeight = 85;

        /// <summary>
        /// The width of the drawn rectangle of one analysis time label.
        /// </summary>
        public const int OneDateDrawRectWidth = 50;

        /// <summary>
        /// The width of the focus line of the selected column.
        /// </summary>
        private const int FocusLineWidth = 1;
        #endregion

        #region Variables
        /// <summary>
        /// The owning control; its Height caps the zebra fill and the focus line, so it must be set
        /// for any column that is selected or has an even index.
        /// </summary>
        private ConsistencyGraphCtrl owner;

        /// <summary>
        /// Indicates the column is selected or not.
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// Record the column index of the column.
        /// </summary>
        private int columnIndex = -1;

        readonly private ConsistencyColumnDrawData columnDrawData = new ConsistencyColumnDrawData(); 

        /// <summary>
        /// The black Color
        /// </summary>
        private Color defaultBlackColor = Color.Black;

        /// <summary>
        /// The zebra color for column.
        /// </summary>
        private Color ZebraColor = Color.FromArgb(246, 246, 246);

        private Color focusLineColor = Color.LightGreen;

        /// <summary>
        /// The bounds of the column on the whole graph.
        /// The location of the baunds point are the scroll bar's values of the control.
        /// </summary>
        private Rectangle bounds = new Rectangle();


        #endregion

        /// <summary>
        /// construct a consisttency graph column
        /// </summary>
        /// <param name="srcOwner"></param>
        /// <param name="srcCurrentColumnIndex"></param>
        /// <param name="srcIsSelected"></param>
        /// <param name="srcColumnDrawData"></param>
        /// <param name="srcBounds"></param>
        public ConsistencyColumn( ConsistencyGraphCtrl srcOwner, int srcCurrentColumnIndex, bool srcIsSelected,
            ConsistencyColumnDrawData srcColumnDrawData, Rectangle srcBounds )
        {
            // Draw data is required; the owner is not checked here.
            if ( null == srcColumnDrawData )
            {
                throw new ArgumentNullException( "srcColumnDrawData" );
            }

            owner = srcOwner;
            columnIndex = srcCurrentColumnIndex;
            columnDrawData = srcColumnDrawData;

            isSelected = srcIsSelected;
            bounds = srcBounds;
        }
        #region Properties

        /// <summary>
        /// The flag to indicate the consistency line is selected or not.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }

        /// <summary>
        /// The column index of this consistency line.
        /// </summary>
        public int ColumnIndex
        {
            get { return columnIndex; }
        }

        /// <summary>
        /// The draw data for the consistency column.
        /// </summary>
        public ConsistencyColumnDrawData ColumnDrawData
        {
            get { return columnDrawData; }
        }
        #endregion

        /// <summary>
        /// To draw the column rectangle and the column date label on the degital value rectangle.
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="brush"></param>
        /// <param name="pen"></param>
        /// <param name="columnFont"></param>
        /// <param name="topRect"></param>
        /// <param name="curveDrawRect"></param>
        /// <param name="scrollValueH"></param>
        public void Paint( Graphics graphics, SolidBrush brush, Pen pen, Font columnFont, Rectangle topRect, 
            Rectangle curveDrawRect, int scrollValueH )
        {
            if ( null == graphics )
            {
                throw new ArgumentNullException( "graphics" );
            }

            if ( null == brush )
            {
                throw new ArgumentNullException( "brush" );
            }

            if ( null == columnFont )
            {
                throw new ArgumentNullException( "columnFont" );
            }

            // Order matters: the zebra fill comes before the focus line so the line stays on top
            // of the shading. Each step opens its own container, so a clip or transform set in one
            // does not reach the next.
            DrawDateLabel( graphics, brush, columnFont, topRect, scrollValueH );
            DrawZebraRect( graphics, brush, curveDrawRect, scrollValueH );
            DrawFocusedLine( graphics, pen, scrollValueH, curveDrawRect);
        }

        /// <summary>
        /// Draws the focus line of the selected column.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="pen">The pen.</param>
        /// <param name="scrollValueH">The scroll value H.</param>
        /// <param name="curveDrawRectClip">The curve draw rect clip.</param>
        private void DrawFocusedLine( Graphics graphics, Pen pen, int scrollValueH, Rectangle curveDrawRectClip)
        {
            if ( !isSelected )
            {
                return;
            }

            // The container saves the clip, smoothing mode and transforms set below; the finally
            // block restores them even when drawing throws.
            GraphicsContainer container = graphics.BeginContainer();
            try
            {
                try
                {
                    graphics.Clip = new Region( curveDrawRectClip );
                    graphics.SmoothingMode = SmoothingMode.HighSpeed;

                    // The shared pen keeps this colour and width after the call. The container
                    // restores only the Graphics state, so later users of the pen must set their
                    // own.
                    pen.Color = focusLineColor;
                    pen.Width = FocusLineWidth;

                    // X is the middle of the column on screen; for bounds.X 150 and scroll 100 the
                    // line falls at 150 - 100 + 25 = 75.
                    int x = this.bounds.Location.X - scrollValueH + OneDateDrawRectWidth/2;
                    int y = this.bounds.Location.Y + OneDateDrawRectHeight;
                    int x1 = x;
                    // The line starts below the 85-pixel date band. It ends at the owner's height
                    // when the column bounds are taller than the control, otherwise at the bottom
                    // of the bounds.
                    int y1 = this.bounds.Height > this.owner.Height ? this.owner.Height : this.bounds.Bottom;
                    graphics.DrawLine( pen, 
                        new Point( x, y ), //start point
                        new Point( x1, y1 ) );//end point

                }
                catch ( Exception ex )
                {
                    // Non-critical exceptions are logged and swallowed so one failed column does
                    // not stop the rest of the paint.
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
        /// Draws the date label.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="columnFont">The column font.</param>
        /// <param name="topRectClip">The top rect clip.</param>
        /// <param name="scrollValueH">The scroll value H.</param>
        private void DrawDateLabel( Graphics graphics, SolidBrush brush, Font columnFont, 
            RectangleF topRectClip, int scrollValueH )
        {
            float adjustSpace = 0;
            GraphicsContainer container = graphics.BeginContainer();
            try
            {
                try
                {
                    // The label position comes only from the column index and the scroll value,
                    // not from bounds, so it stays in the 50-pixel slot given by
                    // CalculateCurrentColumnStartPoint.
                    Point startPoint = CalculateCurrentColumnStartPoint( columnIndex, scrollValueH );
                    graphics.Clip = new Region( topRectClip );
                    graphics.SmoothingMode = SmoothingMode.HighQuality;
                    graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    // The shared brush stays black after this call.
                    brush.Color = defaultBlackColor;

                    using ( StringFormat format = new StringFormat() )
                    {
                        // After the rotation, Near puts the start of the text at the top of the
                        // band and Center centres it across the 50-pixel column width.
                        format.Alignment = StringAlignment.Near;
                        format.LineAlignment = StringAlignment.Center;
                        string dateString = GetDate( columnDrawData.AnalysisTime );
                        // With adjustSpace at 0 the label font has the same family and size as
                        // columnFont.
                        using ( Font newColumnFont = new Font( columnFont.FontFamily, columnFont.Size - adjustSpace ) )
                        {
                            // The origin moves to the column's right edge at the top of the label
                            // band, then turns 90 degrees clockwise. The label's x axis now points
                            // down and its y axis points left, so the 85 by 50 rectangle covers the
                            // column slot on screen from X to X + 50 and from 0 to 85.
                            Point labelDrawRotateCenter = new Point( startPoint.X + OneDateDrawRectWidth, startPoint.Y );
                            graphics.TranslateTransform( labelDrawRotateCenter.X, labelDrawRotateCenter.Y );
                            graphics.RotateTransform( 90 );
                            graphics.DrawString( dateString, newColumnFont, brush,
                                new RectangleF( new Point( 0, 0 ), new Size( OneDateDrawRectHeight, OneDateDrawRectWidth ) ), format );
                        }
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

        /// <summary>
        /// Draws the zebra rect.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="curveDrawRectClip">The curve draw rect clip.</param>
        /// <param name="scrollValueH">The scroll value H.</param>
        private void DrawZebraRect( Graphics graphics, SolidBrush brush, Rectangle curveDrawRectClip, int scrollValueH )
        {
            // Only even indexes are shaded, starting with index 0, which gives the alternating
            // columns.
            if ( columnIndex % 2 != 0 )
            {
                return;
            }
            GraphicsContainer container = graphics.BeginContainer();
            try
            {
                try
                {
                    graphics.Clip = new Region( curveDrawRectClip );
                    graphics.SmoothingMode = SmoothingMode.HighSpeed;
                    brush.Color = ZebraColor;
                    int x = this.bounds.Location.X - scrollValueH;
                    int height = this.bounds.Height > this.owner.Height ? this.owner.Height : this.bounds.Height;
                    // The fill starts under the 85-pixel date band. Its height is the height of
                    // the bounds, capped at the owner's height, less that band.
                    Rectangle zebraRect = new Rectangle( x, this.bounds.Location.Y + OneDateDrawRectHeight,
                        this.bounds.Width, height - OneDateDrawRectHeight );
                    graphics.FillRectangle( brush, zebraRect );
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

        public static string GetDate( DateTime dateTime )
        {
            // Month, day, hour and minute are each padded to two digits, on a 24-hour clock and
            // with no year; 3 January at 9:05 gives "01/03 09:05".
            return string.Format( "{0:D2}/{1:D2} {2:D2}:{3:D2}", dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute );
        }
        #region static funcion about column

        /// <summary>
        /// To calculate the visible column index range.
        /// </summary>
        /// <param name="visibleWidth">The width of the visible width</param>
        /// <param name="scrollValueH">The scroll values of the horizontal scroll bar</param>
        /// <param name="startColumnIndex">The start 0-based visible column index</param>
        /// <param name="endColumnIndex">The end 0-based visible column index</param>
        public static void GetVisibleColumnRange( int visibleWidth, int scrollValueH,
            out int startColumnIndex, out int endColumnIndex )
        {
            startColumnIndex = scrollValueH / OneDateDrawRectWidth;
            // The + 1 takes in a column cut by the right edge, so the end index can pass the last
            // column and callers must bound it. For scroll 120 and width 400 the range is 2 to 10.
            endColumnIndex = ( scrollValueH + visibleWidth ) / OneDateDrawRectWidth + 1;
        }

        /// <summary>
        /// Check the column is out of visible or not.
        /// </summary>
        /// <param name="currentColumnIndex">The current column index that need be check.</param>
        /// <param name="visibleWidth">The width of the visible width</param>
        /// <param name="scrollValueH">The scroll values of the horizontal scroll bar</param>
        /// <returns>true: out of visible</returns>
        public static bool CheckColumnIsOutOfVisible( int currentColumnIndex, int visibleWidth, int scrollValueH )
        {
            int startColumnIndex = -1, endColumnIndex = -1;
            GetVisibleColumnRange( visibleWidth, scrollValueH, out startColumnIndex, out endColumnIndex );

            // Both ends of the range count as visible.
            if ( currentColumnIndex < startColumnIndex || currentColumnIndex > endColumnIndex )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// To calculate the start drawing point for the column
        /// </summary>
        /// <param name="currentColumnIndex">Current column index</param>
        /// <param name="scrollValueH">The scroll value of the horizontal scroll bar.</param>
        /// <returns>The start point of one column.</returns>
        public static Point CalculateCurrentColumnStartPoint( int currentColumnIndex, int scrollValueH )
        {
            // Columns begin 68 pixels from the left, which is the row's 3-pixel margin plus its
            // 65-pixel name width. For index 3 and scroll 100 the left edge is 68 + 150 - 100 =
            // 118. The top is always 0, the date band.
            var left = ConsistencyGraphCtrl.ConsistencyGraphCtrlFixLeftWidth + currentColumnIndex * OneDateDrawRectWidth - scrollValueH;
            return new Point( left, 0 );
        }
        #endregion
    }
}
