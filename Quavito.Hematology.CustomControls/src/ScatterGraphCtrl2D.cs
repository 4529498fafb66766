/*
 * Renders a two-dimensional scatter graph into the canvas of its coordinate-graph base class. Each
 * point is colored by its cell type and brightened by its count. Callers pass the raw bytes, axis
 * limits, gray-out list, parameter version and extra data to Render or GetImage. These are stored
 * in fields, the title, axis units and colors are set for the chosen graph type, and RedrawGraph
 * is called. The overridden hooks supply the graph-specific steps: TranslateToDrawData turns the
 * raw bytes into points through Translator, DrawLabelAndAxis adds the X unit, and DrawData copies
 * the canvas pixels into a byte buffer, lets one per-type routine write 32-bit pixels into it and
 * copies it back. The RBC VHF and RBC SCT graphs also get guide lines from the extra data, drawn
 * with the graphics context before or after that pixel pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Quavito.Hematology.Logger;
namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// Handles nine graph types, BASO, DIFF, NRBC, PLT-O, RET, RET-EXT, WNB, RBC VHF and RBC SCT,
    /// in both the title switch of Render and the routine switch of DrawData.
    /// </summary>
    public class ScatterGraphCtrl2D : CoordinateGraphCtrl2D
    {
        #region Private field
        /// <summary>
        /// Selects both the title and units set in Render and which per-type routine DrawData runs;
        /// only RBC VHF and RBC SCT also get guide lines.
        /// </summary>
        private DataName scatterType;
        /// <summary>
        /// Axis limits indexed by DimensionType; the VHF and SCT grid code read their axis maxima
        /// from it, and it is passed to Translator for the point translation.
        /// </summary>
        private CoordinateInfo coordInfo;
        /// <summary>
        /// Raw scatter bytes as given to Render; they are interpreted only by Translator in
        /// TranslateToDrawData.
        /// </summary>
        private byte[] srcData;
        /// <summary>
        /// Points already in coordinate-rectangle pixel space, with Y counted up from the bottom
        /// edge; null means there are no points, and then DrawData draws only the RBC guide lines.
        /// </summary>
        private IList<ScatterDrawPoint> endData;
        /// <summary>
        /// Cell types whose points are skipped, leaving the canvas pixel underneath unchanged; it
        /// is checked before the gray list, so a type in both lists is hidden rather than grayed.
        /// </summary>
        private List<CellType> filterCells = new List<CellType>();
        /// <summary>
        /// Cell types painted gray, with brightness from their count instead of their type color;
        /// may be null, which grays nothing.
        /// </summary>
        private CellType[] grayCells;
        /// <summary>
        /// Parameter sequence version; the DIFF, PLT-O and RET routines choose between color
        /// variants from it, and it is also passed to Translator.
        /// </summary>
        private ParaSeqVer parasVer;

        /// <summary>
        /// Optional per-result extras: the multiple factor used in the DIFF and PLT-O titles and
        /// their yellow title color, the four RBC VHF guide-line positions, and the RBC SCT grid
        /// polylines; null turns all of these off.
        /// </summary>
        private ScatterExtraData extraData;

        /// <summary>
        /// Fixed labels drawn beside the four RBC VHF guide lines in DrawRbcVhfGrid: left and right
        /// next to the vertical lines, top and bottom just above the horizontal ones.
        /// </summary>
        private string leftGridLineText = "28 g/dl";
        private string rightGridLineText = "41 g/dl";
        private string topGridLineText = "120 fl";
        private string bottomGridLineText = "60 fl";

        #endregion Private field

        #region Public property
        public DataName ScatterType
        {
            get { return scatterType; }
            set { scatterType = value; }
        }
        public ParaSeqVer ParasVer
        {
            get { return parasVer; }
            set { parasVer = value; }
        }
        public CoordinateInfo CoordInfo
        {
            get { return coordInfo; }
            set { coordInfo = value; }
        }
        /// <summary>
        /// The getter returns a new de-duplicated copy, so adding to the returned list does not
        /// change what is filtered; the setter keeps a reference to the caller's list, so later
        /// edits to that list do change it.
        /// </summary>
        public List<CellType> FilterCells
        {
            get { return filterCells.Distinct().ToList(); }
            set { filterCells = value; }
        }

        /// <summary>
        /// Title for the DIFF graph: plain when there is no extra data or no multiple factor,
        /// otherwise suffixed, e.g. "DIFF 3X" for MultipleFactor.Three. A factor GetMultipleStr
        /// does not map yields "DIFF " with a trailing space.
        /// </summary>
        private string DiffTitle
        {
            get
            {
                if (extraData == null || extraData.Multiple == MultipleFactor.None)
                {
                    return "DIFF";
                }
                return string.Format("DIFF {0}", GetMultipleStr(extraData.Multiple));
            }
        }

        /// <summary>
        /// Same rule as DiffTitle applied to PLT-O, e.g. "PLT-O 8X" for MultipleFactor.Eight.
        /// </summary>
        private string PltOTitle
        {
            get
            {
                if (extraData == null || extraData.Multiple == MultipleFactor.None)
                {
                    return "PLT-O";
                }
                return string.Format("PLT-O {0}", GetMultipleStr(extraData.Multiple));
            }
        }
        #endregion Public property

        #region Public functions
        /// <summary>
        /// This function is used to Initialize
        /// </summary>
        public override void Initialize()
        {
            // Resets to an empty graph: source bytes, translated points, gray list and extra data
            // are cleared, while axis settings, filters, version and titles are kept, and the
            // graph is redrawn. With extra data gone, both RBC grid routines return without
            // drawing.
            CanRender = true;
            srcData = null;
            endData = null;
            grayCells = null;
            extraData = null;
            RedrawGraph();
        }

        /// <summary>
        /// This method is used to translate data but not paint
        /// </summary>
        /// <param name="type">the type</param>
        /// <param name="axisInfo">the axis infomation</param>
        /// <param name="data">data</param>
        /// <param name="grayCellsArr">gray cell array</param>
        /// <returns>a Bitmap image</returns>
        public Image GetImage(DataName type, CoordinateInfo axisInfo, byte[] data, CellType[] grayCellsArr, ParaSeqVer seqver, ScatterExtraData srcExtraData, GraphStyle graphStyle = GraphStyle.CommonStyle)
        {
            // Renders at the control's current size and returns the canvas, through the overload
            // below.
            return GetImage(type, axisInfo, data, grayCellsArr, this.Size, seqver, srcExtraData, graphStyle);
        }

        /// <summary>
        /// This method is used to translate data but not paint
        /// </summary>
        /// <param name="type">the type</param>
        /// <param name="axisInfo">the axis infomation</param>
        /// <param name="data">data</param>
        /// <param name="grayCellsArr">gray cell array</param>
        /// <param name="scatterSize">ScatterGraphCtrl's size</param>
        /// <returns>a Bitmap image</returns>
        public Image GetImage(DataName type, CoordinateInfo axisInfo, byte[] data, CellType[] grayCellsArr, Size scatterSize, ParaSeqVer seqver, ScatterExtraData srcExtraData, GraphStyle graphStyle = GraphStyle.CommonStyle)
        {
            // Resizing the control first makes the coordinate rectangle, and so the translated
            // points, match the requested image size; the control keeps that size afterwards. The
            // image returned is whatever CanvasImage holds after the redraw.
            this.Size = scatterSize;
            Render(type, axisInfo, data, grayCellsArr, seqver, srcExtraData, graphStyle);
            return CanvasImage;
        }

        /// <summary>
        /// This method is used to paint the ScatterGraphCtrl
        /// </summary>
        /// <param name="type">the type</param>
        /// <param name="axisInfo">the axis infomation</param>
        /// <param name="data">data</param>
        /// <param name="grayCellsArr">gray cell array</param>
        public void Render(DataName type, CoordinateInfo axisInfo, byte[] data, CellType[] grayCellsArr, ParaSeqVer seqver, ScatterExtraData srcExtraData, GraphStyle graphStyle = GraphStyle.CommonStyle)
        {
            // Always applies the default appearance for the graph type.
            Render(type, axisInfo, data, grayCellsArr, true, seqver, srcExtraData, graphStyle);
        }

        /// <summary>
        /// This method is used to paint the ScatterGraphCtrl
        /// </summary>
        /// <param name="type">the type</param>
        /// <param name="axisInfo">the axis infomation</param>
        /// <param name="data">data</param>
        /// <param name="grayCellsArr">gray cell array</param>
        /// <param name="defaultSetting">if use the default constrol and scatter plot setting</param>
        public void Render(DataName type, CoordinateInfo axisInfo, byte[] data, CellType[] grayCellsArr, bool defaultSetting, ParaSeqVer seqver, ScatterExtraData srcExtraData, GraphStyle graphStyle = GraphStyle.CommonStyle)
        {
            // Inputs are stored before any redraw so the overridden translation and drawing hooks
            // read this call's data. extraData in particular must be set before GetTitleColor,
            // DiffTitle and PltOTitle below, which read it.
            CanRender = true;
            UsePasteImage = false;
            scatterType = type;
            coordInfo = axisInfo;
            srcData = data;
            grayCells = grayCellsArr;
            parasVer = seqver;
            extraData = srcExtraData;
            if (defaultSetting)
            {
                // Screen output is white on black and print output black on white. The margin is
                // left, top, right, bottom around the coordinate rectangle; CoordMargin.Right also
                // widens the box of the right VHF label.
                CoordAxisColor = Isprint ? Color.Black : Color.White;
                CoordBackColor = Isprint ? Color.White : Color.Black;
                CoordMargin = new Padding(10, 12, 12, 10);
                CoordTextColor = Isprint ? Color.Black : Color.White;
                CoordTitleColor = GetTitleColor(type);
                // Each graph type gets a title and axis unit names. A type not listed here keeps
                // the title and units from the previous render, and DIFF switches to other unit
                // names for the BC5000Vet style.
                switch (type)
                {
                    case DataName.Baso:
                        CoordTitle = "BASO";
                        CoordXunit = "SS";
                        CoordYunit = "FS";
                        break;
                    case DataName.Diff:
                        CoordTitle = DiffTitle;
                        if (graphStyle == GraphStyle.BC5000Vet_Style)
                        {
                            CoordXunit = "MAS";
                            CoordYunit = "LAS";
                        }
                        else
                        {
                            CoordXunit = "SS";
                            CoordYunit = "FL";
                        }
                        break;
                    case DataName.Nrbc:
                        CoordTitle = "NRBC";
                        CoordXunit = "FL";
                        CoordYunit = "FS";
                        break;
                    case DataName.PltO:
                        CoordTitle = PltOTitle;
                        CoordXunit = "FL";
                        CoordYunit = "FS";
                        break;
                    case DataName.Ret:
                        CoordTitle = "RET";
                        CoordXunit = "FL";
                        CoordYunit = "FS";
                        break;
                    case DataName.RetExt:
                        CoordTitle = "RET-EXT";
                        CoordXunit = "FL";
                        CoordYunit = "FS";
                        break;
                    case DataName.Wnb:
                        CoordTitle = "WNB";
                        CoordXunit = "FL";
                        CoordYunit = "FS";
                        break;
                    case DataName.RbcVhf:
                        CoordTitle = "RBC VHF";
                        CoordXunit = "HC";
                        CoordYunit = "VOL";
                        break;
                    case DataName.RbcSct:
                        CoordTitle = "RBC SCT";
                        CoordXunit = "SS";
                        CoordYunit = "FS";
                        break;
                }
            }

            // Printed graphs carry no title, whatever was set above, and also when defaultSetting
            // is false.
            if (Isprint) CoordTitle = string.Empty;
            RedrawGraph();
        }

        /// <summary>
        /// This function is used to translate data to draw data
        /// </summary>
        internal override void TranslateToDrawData()
        {
            // Points are scaled to the current coordinate rectangle, so translation has to run
            // again whenever the control size or margin changes; the result replaces endData.
            Rectangle drawRect = CoordRect;
            endData = Translator.ToScatterDrawData(scatterType, coordInfo, srcData,
                                                  drawRect.Width, drawRect.Height,
                                                  parasVer);
        }
        #endregion Public functions

        #region Private functions
        /// <summary>
        /// draw label and axis
        /// </summary>
        internal override void DrawLabelAndAxis()
        {
            // Base axes come first. Then the X unit name is drawn right-aligned just below the
            // bottom edge, reaching 2 px past the right edge; only the X unit is drawn here.
            base.DrawLabelAndAxis();
            if (DC == null) return;

            Rectangle drawRect = CoordRect;
            // The shared brush is switched to the text color and restored afterwards, so later
            // drawing that uses it keeps its own color.
            var originalColor = GeneralBrush.Color;
            GeneralBrush.Color = CoordTextColor;
            if (!string.IsNullOrEmpty(CoordXunit))
            {
                DC.DrawString(CoordXunit, CoordScaleFont, GeneralBrush,
                              new PointF(drawRect.Right - GetStringSize(DC, CoordScaleFont, CoordXunit).Width + 2, drawRect.Bottom));
            }
            GeneralBrush.Color = originalColor;
        }

        /// <summary>
        /// Maps a multiple factor to the title suffix: Three gives "3X", Eight gives "8X", and
        /// anything else gives an empty string.
        /// </summary>
        private static string GetMultipleStr(MultipleFactor factor)
        {
            switch (factor)
            {
                case MultipleFactor.Three:
                    return "3X";
                case MultipleFactor.Eight:
                    return "8X";
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// draw data
        /// </summary>
        internal override void DrawData()
        {
            // Without points, only the guide lines of the two RBC graphs are drawn. The RBC SCT
            // grid is drawn here too because the pixel pass and its own grid call below are
            // skipped.
            if (endData == null)
            {
                if (DataName.RbcVhf == scatterType)
                {
                    DrawRbcVhfGrid();
                }

                if (DataName.RbcSct == scatterType)
                {
                    DrawRbcSctGrid();
                }
                return;
            }

            Bitmap bmp = null;
            BitmapData bmpData = null;

            try
            {
                // The SCT grid goes down before the canvas is locked and copied, so the points
                // written afterwards cover its lines where they meet; the VHF grid, in contrast,
                // is drawn after unlocking.
                if (DataName.RbcSct == scatterType)
                {
                    DrawRbcSctGrid();
                }
                bmp = CanvasImage;
                // Locks the whole canvas for reading and writing in its own pixel format. The
                // routines below write 4 bytes per pixel, so a 32-bit format is expected.
                bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                                        ImageLockMode.ReadWrite,
                                        bmp.PixelFormat);
                IntPtr ptr = bmpData.Scan0;
                // Managed copy of the pixels, four bytes per pixel for width times height. Each
                // routine writes into it and it is copied back over the locked bits; pixels not
                // written keep what the canvas already held, such as background, axes and the SCT
                // grid.
                byte[] btys = new byte[bmpData.Width * bmpData.Height * 4];

                Marshal.Copy(ptr, btys, 0, btys.Length);

                Rectangle drawRect = CoordRect;
                // One routine per graph type, with RET and RET-EXT sharing a routine; any other
                // type leaves the buffer unchanged.
                switch (scatterType)
                {
                    case DataName.Baso:
                        DrawBaso(bmpData, btys, drawRect);
                        break;
                    case DataName.Diff:
                        DrawDiff(bmpData, btys, drawRect);
                        break;
                    case DataName.Nrbc:
                        DrawNrbc(bmpData, btys, drawRect);
                        break;
                    case DataName.PltO:
                        DrawPlto(bmpData, btys, drawRect);
                        break;
                    case DataName.Ret:
                    case DataName.RetExt:
                        DrawRet(bmpData, btys, drawRect);
                        break;
                    case DataName.Wnb:
                        DrawWnb(bmpData, btys, drawRect);
                        break;
                    case DataName.RbcVhf:
                        DrawRbcVhf(bmpData, btys, drawRect);
                        break;
                    case DataName.RbcSct:
                        DrawRbcSct(bmpData, btys, drawRect);
                        break;
                }
                Marshal.Copy(btys, 0, ptr, btys.Length);
            }
            finally
            {
                // Unlocking runs even if a routine throws, but only when locking succeeded.
                if ((bmp != null) && (bmpData != null))
                {
                    bmp.UnlockBits(bmpData);
                }
                // Because the grid area is similar with data area
                // The grid lines should be drawn after
                if (DataName.RbcVhf == scatterType)
                {
                    DrawRbcVhfGrid();
                }
            }
        }

        /// <summary>
        /// Draws up to four RBC VHF guide lines, Left and Right on the HC axis and Top and Bottom
        /// on the VOL axis, each with its fixed label. Nothing is drawn without a context, extra
        /// data or axis info, or when either axis maximum is 1 or less; a position of 0 or less
        /// hides that line.
        /// </summary>
        private void DrawRbcVhfGrid()
        {
            if (DC == null || extraData == null || coordInfo == null)
            {
                return;
            }

            float hcMax = coordInfo[DimensionType.Hc];
            float volMax = coordInfo[DimensionType.Vol];

            if (hcMax <= 1f || volMax <= 1f)
            {
                return;
            }

            Rectangle drawRect = CoordRect;

            float xscale = drawRect.Width / hcMax;
            float yscale = drawRect.Height / volMax;

            GeneralPen.Color = CoordAxisColor;
            GeneralBrush.Color = CoordTextColor;

            RectangleF strRect;
            // Gap in pixels between a line and its label.
            int offset = 3;

            StringFormat stringFormat = new StringFormat();

            try
            {
                // draw left grid line
                if (extraData.Left > 0)
                {
                    // The left label is right-aligned in a box that ends 3 px before the line, so
                    // it sits just left of the line, at the top.
                    stringFormat.Alignment = StringAlignment.Far;
                    stringFormat.LineAlignment = StringAlignment.Near;
                    strRect = new RectangleF(drawRect.Left, drawRect.Top, extraData.Left * xscale - offset, drawRect.Height);

                    DC.DrawLine(GeneralPen, new PointF(drawRect.Left + (float)extraData.Left * xscale, drawRect.Top),
                        new PointF(drawRect.Left + (float)extraData.Left * xscale, drawRect.Bottom));

                    DC.DrawString(leftGridLineText,
                        CoordScaleFont, GeneralBrush,
                        strRect, stringFormat);
                }

                // draw right grid line
                if (extraData.Right > 0)
                {
                    // The right label starts 3 px after the line, and its box stretches past the
                    // right edge into the margin by CoordMargin.Right.
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Near;
                    strRect = new RectangleF(drawRect.Left + extraData.Right * xscale + offset, drawRect.Top,
                        drawRect.Width - extraData.Right * xscale + CoordMargin.Right, drawRect.Height);

                    DC.DrawLine(GeneralPen, new PointF(drawRect.Left + (float)extraData.Right * xscale, drawRect.Top),
                        new PointF(drawRect.Left + (float)extraData.Right * xscale, drawRect.Bottom));

                    DC.DrawString(rightGridLineText,
                        CoordScaleFont, GeneralBrush,
                        strRect, stringFormat);
                }


                // draw top grid line
                if (extraData.Top > 0)
                {
                    // The label box runs from the top down to the line and is bottom-aligned, so
                    // the text sits just above the horizontal line. Y is measured up from the
                    // bottom: Top = 100 at 2 px per unit is 200 px above the bottom edge.
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Far;
                    strRect = new RectangleF(drawRect.Left + offset, drawRect.Top, drawRect.Width - offset,
                        drawRect.Height - extraData.Top * yscale);

                    DC.DrawLine(GeneralPen, new PointF(drawRect.Left, drawRect.Bottom - extraData.Top * yscale),
                        new PointF(drawRect.Right, drawRect.Bottom - extraData.Top * yscale));

                    DC.DrawString(topGridLineText,
                        CoordScaleFont, GeneralBrush,
                        strRect, stringFormat);
                }


                // draw bottom grid line
                if (extraData.Bottom > 0)
                {
                    // Same placement as the top label, just above its own line.
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Far;
                    strRect = new RectangleF(drawRect.Left + offset, drawRect.Top, drawRect.Width - offset,
                        drawRect.Height - extraData.Bottom * yscale);

                    DC.DrawLine(GeneralPen, new PointF(drawRect.Left, drawRect.Bottom - extraData.Bottom * yscale),
                        new PointF(drawRect.Right, drawRect.Bottom - extraData.Bottom * yscale));

                    DC.DrawString(bottomGridLineText,
                        CoordScaleFont, GeneralBrush,
                        strRect, stringFormat);
                }
            }
            finally
            {
                // The StringFormat is disposed even if drawing throws.
                if (stringFormat != null)
                {
                    stringFormat.Dispose();
                }
            }
        }

        /// <summary>
        /// Draws the RBC SCT grid from polylines given in axis units in extraData.Grid, scaled by
        /// the SS and FS grid maxima. It returns early under the same conditions as the VHF grid,
        /// and draws nothing when the grid list is null.
        /// </summary>
        private void DrawRbcSctGrid()
        {
            if (DC == null || extraData == null || coordInfo == null)
            {
                return;
            }

            float maxX = coordInfo[DimensionType.SsGrid];
            float maxY = coordInfo[DimensionType.FsGrid];

            if (maxX <= 1f || maxY <= 1f)
            {
                return;
            }

            Rectangle drawRect = CoordRect;

            float xscale = drawRect.Width / maxX;
            float yscale = drawRect.Height / maxY;

            if (extraData.Grid != null)
            {
                GeneralPen.Color = CoordAxisColor;

                // Maps an axis-unit point to pixels, flipping Y so larger values sit higher; at 2
                // px per unit, (10, 5) lands 20 px right of the left edge and 10 px above the
                // bottom.
                PointF Transform(Point p)
                {
                    return new PointF(drawRect.Left + p.X * xscale, drawRect.Bottom - p.Y * yscale);
                }

                foreach (List<Point> rowItem in extraData.Grid)
                {
                    // DrawLines needs at least two points, so empty and single-point rows are
                    // skipped.
                    if (rowItem.Count > 1)
                    {
                        this.DC.DrawLines(GeneralPen, rowItem.Select(Transform).ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Get the color of the sub title
        /// </summary>
        /// <param name="type">Data Name</param>
        /// <returns>Color</returns>
        private Color GetTitleColor(DataName type)
        {
            // DIFF and PLT-O titles turn yellow on screen when a multiple factor is present,
            // matching the suffix in their titles. Every other case is white on screen, and every
            // title is black when printing.
            if (DataName.Diff == type || DataName.PltO == type)
            {
                if (extraData != null && extraData.Multiple != MultipleFactor.None)
                {
                    return Isprint ? Color.Black : Color.Yellow;
                }
                return Isprint ? Color.Black : Color.White;
            }

            return Isprint ? Color.Black : Color.White;
        }

        #region draw data
        /// <summary>
        /// Draw Baso Data
        /// </summary>
        private void DrawBaso(BitmapData bmpData, byte[] btys, Rectangle drawRect)
        {
            // Pattern shared by all routines: a point's byte offset is (Bottom − Y) rows of Stride
            // bytes plus (X + Left) × 4, so Y counts up from the coordinate rectangle's bottom and
            // X from its left. Bottom 200, Y 10, Stride 1600, X 5 and Left 10 give 190 × 1600 + 15
            // × 4 = 304060.
            Color bin = Color.Black;
            CellType type = CellType.MaxType;
            int binIndex = 0;
            int light = 127;
            int baseLight = 255 - light;
            foreach (var point in endData)
            {
                binIndex = (drawRect.Bottom - point.Y) * bmpData.Stride;
                binIndex += (point.X + drawRect.Left) * 4;

                type = (CellType)point.ColorType;
                if (filterCells.Contains(type))
                {
                    continue;
                }

                // Brightness grows by 10 per count, capped at 127, over a base of 128: a count of
                // 3 gives 158, and any count of 13 or more gives 255.
                int color = 10 * point.Count;
                color = color > light ? light : color;
                color = baseLight + color;

                // Gray cells halve that brightness onto 64, so they span 128 (count 0) to 191,
                // dimmer than the type colors; this takes precedence over the type color.
                if (grayCells != null && grayCells.Contains(type))
                {
                    bin = Color.FromArgb(64 + color / 2, 64 + color / 2, 64 + color / 2);
                    Array.Copy(BitConverter.GetBytes(bin.ToArgb()), 0, btys, binIndex, 4);
                    continue;
                }

                // BASO colors: Baso red, BasoWbc cyan, MinType blue and Notype gray; any other
                // type is not drawn.
                switch (type)
                {
                    case CellType.Baso:
                        bin = Color.FromArgb(color, 0, 0);
                        break;
                    case CellType.BasoWbc:
                        bin = Color.FromArgb(0, color, color);
                        break;
                    case CellType.MinType:
                        bin = Color.FromArgb(0, 0, color);
                        break;
                    case CellType.Notype:
                        bin = Color.FromArgb(64 + color / 2, 64 + color / 2, 64 + color / 2);
                        break;
                    default:
                        continue;
                }
                // ToArgb gives 0xAARRGGBB with full alpha; on a little-endian machine GetBytes
                // yields B, G, R, A, the byte order of a 32-bit ARGB pixel in memory.
                var rgb = BitConverter.GetBytes(bin.ToArgb());
                Array.Copy(rgb, 0, btys, binIndex, 4);
            }
        }
        /// <summary>
        /// Draw Diff Data
        /// </summary>
        private void DrawDiff(BitmapData bmpData, byte[] btys, Rectangle drawRect)
        {
            Color bin = Color.Black;
            CellType type = CellType.MaxType;
            int binIndex = 0;
            int light = 127;
            int baseLight = 255 - light;

            // For these three parameter versions, DiffImm points are drawn at half brightness
            // instead of the full cyan they otherwise share with DiffNeu.
            var isDiffDisplayAsBC6800 = parasVer == ParaSeqVer.BC6800ParaV2 || parasVer == ParaSeqVer.BC6800ParaV3 || parasVer == ParaSeqVer.BCCommomPara;
            // Held false, so DiffBaso points take the yellow color below.
            var isDiffShowBasoCount = false;

            foreach (var point in endData)
            {
                binIndex = (drawRect.Bottom - point.Y) * bmpData.Stride;
                binIndex += (point.X + drawRect.Left) * 4;

                type = (CellType)point.ColorType;
                if (filterCells.Contains(type))
                {
                    continue;
                }

                int color = 10 * point.Count;
                color = color > light ? light : color;
                color = baseLight + color;

                if (grayCells != null && grayCells.Contains(type))
                {
                    bin = Color.FromArgb(64 + color / 2, 64 + color / 2, 64 + color / 2);
                    Array.Copy(BitConverter.GetBytes(bin.ToArgb()), 0, btys, binIndex, 4);
                    continue;
                }

                // DIFF colors: Neu cyan, Lym and Aly green, Mon magenta, Eos red, Ghost blue, Hf
                // half-bright cyan and Notype gray; unlisted types are not drawn.
                switch (type)
                {
                    case CellType.DiffNeu:
                        bin = Color.FromArgb(0, color, color);
                        break;
                    case CellType.DiffLym:
                        bin = Color.FromArgb(0, color, 0);
                        break;
                    case CellType.DiffMon:
                        bin = Color.FromArgb(color, 0, color);
                        break;
                    case CellType.DiffEos:
                        bin = Color.FromArgb(color, 0, 0);
                        break;
                    case CellType.DiffImm:
                        bin = isDiffDisplayAsBC6800 ? Color.FromArgb(0, color / 2, color / 2) : Color.FromArgb(0, color, color);
                        break;
                    case CellType.DiffAly:
                        bin = Color.FromArgb(0, color, 0);
                        break;
                    case CellType.DiffGhost:
                        bin = Color.FromArgb(0, 0, color);
                        break;
                    case CellType.Notype:
                        bin = Color.FromArgb(64 + color / 2, 64 + color / 2, 64 + color / 2);
                        break;
                    case CellType.DiffHf:
                        bin = Color.FromArgb(0, color / 2, color / 2);
                        break;
                    case CellType.DiffBaso:
                        bin = isDiffShowBasoCount ? Color.FromArgb(0, color, color) : Color.FromArgb(color, color, 0);
                        break;
                    default:
                        continue;
                }
                var rgb = BitConverter.GetBytes(bin.ToArgb());
                Array.Copy(rgb, 0, btys, binIndex, 4);
            }
        }
        /// <summary>
        /// Draw NRBC Data
        /// </summary>
        private void DrawNrbc(BitmapData bmpData, byte[] btys, Rectangle drawRect)
        {
            Color bin = Color.Black;
            CellType type = CellType.MaxType;
            int binIndex = 0;
            int light = 127;
            int baseLight = 255 - light;
            foreach (var point in endData)
            {
                binIndex = (drawRect.Bottom - point.Y) * bmpData.Stride;
                binIndex += (point.X + drawRect.Left) * 4;

                type = (CellType)point.ColorType;
                if (filterCells.Contains(type))
                {
                    continue;
                }

                int color = 10 * point.Count;
                color = color > light ? light : color;
                color = baseLight + color;

                if (grayCells != null && grayCells.Contains(type))
                {
                    bin = Color.FromArgb(64 + color / 2, 64 + color / 2, 64 + color / 2);
                    Array.Copy(BitConverter.GetBytes(bin.ToArgb()), 0, btys, binIndex, 4);
                    continue;
                }

                switch (type)
                {
                    case CellType.Nrbc:
                        bin = Color.FromArgb(color, 0, color);
                        break;
                    case CellType.NrbcWbc:
                        bin = Color.FromArgb(0, color, color);
                        break;
                    case CellType.NrbcGhost:
                        bin = Color.FromArgb(0, 0, color);
                        break;
                    default:
                        continue;
                }
                var rgb = BitConverter.GetBytes(bin.ToArgb());
                Array.Copy(rgb, 0, btys, binIndex, 4);
            }
        }
        /// <summary>
        /// Draw PLT-O Data
        /// </summary>
        private void DrawPlto(BitmapData bmpData, byte[] btys, Rectangle drawRect)
        {
            Color bin = Color.Black;
            CellType type = CellType.MaxType;
            int binIndex = 0;
            int light = 127;
            int baseLight = 255 - light;

            // Only BCCommomPara selects the common-channel color rules below; that version also
            // counts as BC6800-style, as do BC6800ParaV2 and V3.
            var isPltODisplayAsCommonChannel = parasVer == ParaSeqVer.BCCommomPara;
            var isPltODisplayAsBC6800 = parasVer == ParaSeqVer.BC6800ParaV2 || parasVer == ParaSeqVer.BC6800ParaV3 || isPltODisplayAsCommonChannel;

            foreach (var point in endData)
            {
                binIndex = (drawRect.Bottom - point.Y) * bmpData.Stride;
                binIndex += (point.X + drawRect.Left) * 4;

                type = (CellType)point.ColorType;
                if (filterCells.Contains(type))
                {
                    continue;
                }

                // light and baseLight are reassigned in each branch before use, because the
                // branches below change them and values from an earlier point must not carry over.
                if (grayCells != null && grayCells.Contains(type))
                {
                    light = 127;
                    baseLight = 255 - light;

                    int color = 10 * point.Count;
                    color = color > light ? light : color;
                    color = baseLight + color;

                    bin = Color.FromArgb(64 + color / 2, 64 + color / 2, 64 + color / 2);
                    Array.Copy(BitConverter.GetBytes(bin.ToArgb()), 0, btys, binIndex, 4);
                    continue;
                }

                switch (type)
                {
                    // Unless grayed above, these types are not drawn on the PLT-O graph.
                    case CellType.Nrbc:
                    case CellType.NrbcGhost:
                    case CellType.NrbcWbc:
                    case CellType.Notype:
                    case CellType.DiffHf:
                        continue;
                    // RetRbc is blue. The common channel adds 1 per count, capped at 191, over a
                    // base of 64, so count 50 gives 114; other versions use the 10-per-count rule.
                    case CellType.RetRbc:
                        {
                            int color;
                            if (isPltODisplayAsCommonChannel)
                            {
                                light = 191;
                                baseLight = 255 - light;

                                color = point.Count;
                                color = color > light ? light : color;
                                color = baseLight + color;
                            }
                            else
                            {
                                light = 127;
                                baseLight = 255 - light;

                                color = 10 * point.Count;
                                color = color > light ? light : color;
                                color = baseLight + color;
                            }
                            bin = Color.FromArgb(0, 0, color);
                        }
                        break;
                    // On the common channel the base is 70 and the cap 180, so any count of 180 or
                    // more gives 250; baseLight is not used on that path.
                    case CellType.RetLfr:
                        {
                            int color;
                            if (isPltODisplayAsCommonChannel)
                            {
                                light = 180;

                                color = point.Count;
                                color = color > light ? light : color;
                                color = 70 + color;
                            }
                            else
                            {
                                light = 127;
                                baseLight = 255 - light;
                                color = 10 * point.Count;
                                color = color > light ? light : color;
                                color = baseLight + color;
                            }

                            bin = Color.FromArgb(color, 0, color);
                        }

                        break;
                    case CellType.RetMfr:
                        // Fixed colors independent of count, darker on the common channel.
                        bin = isPltODisplayAsCommonChannel ? Color.FromArgb(90, 0, 0) : Color.FromArgb(128, 0, 0);
                        break;
                    case CellType.RetHfr:
                        bin = isPltODisplayAsCommonChannel ? Color.FromArgb(70, 50, 0) : Color.FromArgb(128, 100, 0);
                        break;
                    case CellType.RetWbc:
                        // On the common channel the gray level steps with the count: 1 gives 130,
                        // 2 gives 150, 3 or more 192, and counts below 1 are not remapped. Other
                        // versions use the gray-cell formula.
                        if (isPltODisplayAsCommonChannel)
                        {
                            int color = point.Count;
                            if (color == 1)
                            {
                                color = 130;
                            }
                            else if (color == 2)
                            {
                                color = 150;
                            }
                            else if (color >= 3)
                            {
                                color = 192;
                            }
                            bin = Color.FromArgb(color, color, color);
                        }
                        else
                        {
                            light = 127;
                            baseLight = 255 - light;

                            int color = 10 * point.Count;
                            color = color > light ? light : color;
                            color = baseLight + color;
                            bin = Color.FromArgb(64 + color / 2, 64 + color / 2, 64 + color / 2);
                        }
                        break;
                    // Cyan. The common channel uses 15 per count capped at 155 over a base of 100,
                    // so count 4 gives 160; other versions use 10 per count capped at 191 over 64.
                    case CellType.RetPlt:
                        {
                            int color;
                            if (isPltODisplayAsCommonChannel)
                            {
                                light = 155;
                                baseLight = 255 - light;

                                color = 15 * point.Count;
                                color = color > light ? light : color;
                                color = baseLight + color;
                            }
                            else
                            {
                                light = 191;
                                baseLight = 255 - light;

                                color = 10 * point.Count;
                                color = color > light ? light : color;
                                color = baseLight + color;
                            }
                            bin = Color.FromArgb(0, color, color);
                        }
                        break;
                    // The common channel starts brighter: count 1 gives 20 × 4 = 80, then 80 + 64
                    // = 144, and any count of 7 or more hits the cap and gives 255. BC6800-style
                    // versions scale blue to 3/5, so 255 becomes 153, a greener cyan.
                    case CellType.RetIpf:
                    case CellType.RetHipf:
                        {
                            light = 191;
                            baseLight = 255 - light;
                            int color;
                            if (isPltODisplayAsCommonChannel)
                            {
                                color = 20 * (point.Count + 3);
                            }
                            else
                            {
                                color = 10 * point.Count;
                            }
                            color = color > light ? light : color;
                            color = baseLight + color;

                            bin = isPltODisplayAsBC6800 ? Color.FromArgb(0, color, color * 3 / 5) :
                                       Color.FromArgb(0, color, color);

                        }
                        break;
                    // Printed graphs use a fixed light blue; on screen, blue rises by 1 per count,
                    // capped at 191, over a base of 64.
                    case CellType.RetRbcFrag:
                        if (Isprint)
                        {
                            bin = Color.FromArgb(200, 200, 255);
                        }
                        else
                        {
                            light = 191;
                            baseLight = 255 - light;

                            int color = point.Count;
                            color = color > light ? light : color;
                            color = baseLight + color;
                            bin = Color.FromArgb(0, 0, color);
                        }
                        break;
                    default:
                        continue;
                }
                var rgb = BitConverter.GetBytes(bin.ToArgb());
                Array.Copy(rgb, 0, btys, binIndex, 4);
            }
        }
        /// <summary>
        /// Draw Ret Data
        /// </summary>
        private void DrawRet(BitmapData bmpData, byte[] btys, Rectangle drawRect)
        {
            // Counts how many points of each type arrive (points, not their Count values), before
            // filtering, for the trace log written after the loop.
            Dictionary<CellType, int> resultCount = new Dictionary<CellType, int>();
            Color bin = Color.Black;
            CellType type = CellType.MaxType;
            int binIndex = 0;
            int light = 127;
            int baseLight = 255 - light;
            // As in DrawPlto, only BCCommomPara is the common channel, and it is also treated as
            // BC6800-style.
            var isRetDisplayAsCommonChannel = parasVer == ParaSeqVer.BCCommomPara;
            var isRetDisplayAsBC6800 = parasVer == ParaSeqVer.BC6800ParaV2 || parasVer == ParaSeqVer.BC6800ParaV3 || isRetDisplayAsCommonChannel;
            foreach (var point in endData)
            {
                binIndex = (drawRect.Bottom - point.Y) * bmpData.Stride;
                binIndex += (point.X + drawRect.Left) * 4;

                type = (CellType)point.ColorType;
                if (resultCount.ContainsKey(type))
                {
                    resultCount[type]++;
                }
                else
                {
                    resultCount.Add(type, 1);
                }
                if (filterCells.Contains(type))
                {
                    continue;
                }

                if (grayCells != null && grayCells.Contains(type))
                {
                    light = 127;
                    baseLight = 255 - light;

                    int color = 10 * point.Count;
                    color = color > light ? light : color;
                    color = baseLight + color;

                    bin = Color.FromArgb(64 + color / 2, 64 + color / 2, 64 + color / 2);
                    Array.Copy(BitConverter.GetBytes(bin.ToArgb()), 0, btys, binIndex, 4);
                    continue;
                }

                // Unlike PLT-O, only RetIpf and RetHipf depend on the version here; every other
                // type has a single color rule.
                switch (type)
                {
                    case CellType.Nrbc:
                    case CellType.NrbcGhost:
                    case CellType.NrbcWbc:
                    case CellType.Notype:
                    case CellType.DiffHf:
                        continue;
                    case CellType.RetRbc:
                        {
                            light = 127;
                            baseLight = 255 - light;

                            int color = 10 * point.Count;
                            color = color > light ? light : color;
                            color = baseLight + color;

                            bin = Color.FromArgb(0, 0, color);
                        }
                        break;
                    case CellType.RetLfr:
                        {
                            light = 127;
                            baseLight = 255 - light;

                            int color = 10 * point.Count;
                            color = color > light ? light : color;
                            color = baseLight + color;

                            bin = Color.FromArgb(color, 0, color);
                        }
                        break;
                    case CellType.RetMfr:
                        bin = Color.FromArgb(128, 0, 0);
                        break;
                    case CellType.RetHfr:
                        bin = Color.FromArgb(128, 100, 0);
                        break;
                    // The RetWbc gray skips the base and halves the capped brightness onto 64, so
                    // it spans 64 to 127, darker than grayed cells.
                    case CellType.RetWbc:
                        {
                            light = 127;
                            baseLight = 255 - light;

                            int color = 10 * point.Count;
                            color = color > light ? light : color;
                            color = 64 + color / 2;

                            bin = Color.FromArgb(color, color, color);
                        }
                        break;
                    // Cyan at 15 per count capped at 155 over 100: count 4 gives 160, and 11 or
                    // more gives 255.
                    case CellType.RetPlt:
                        {
                            light = 155;
                            baseLight = 255 - light;

                            int color = 15 * point.Count;
                            color = color > light ? light : color;
                            color = baseLight + color;

                            bin = Color.FromArgb(0, color, color);
                        }
                        break;
                    case CellType.RetIpf:
                    case CellType.RetHipf:
                        {
                            light = 191;
                            baseLight = 255 - light;
                            int color;
                            if (isRetDisplayAsCommonChannel)
                            {
                                color = 20 * (point.Count + 3);
                            }
                            else
                            {
                                color = 10 * point.Count;
                            }
                            color = color > light ? light : color;
                            color = baseLight + color;

                            bin = isRetDisplayAsBC6800 ? Color.FromArgb(0, color, color * 3 / 5) :
                                       Color.FromArgb(0, color, color);

                        }
                        break;
                    // Printing uses a fixed light blue; on screen the 10-per-count rule gives blue
                    // from 128 to 255.
                    case CellType.RetRbcFrag:
                        if (Isprint)
                        {
                            bin = Color.FromArgb(200, 200, 255);
                        }
                        else
                        {
                            light = 127;

                            int color = 10 * point.Count;
                            color = color > light ? light : color;
                            baseLight = 255 - light;
                            color = baseLight + color;
                            bin = Color.FromArgb(0, 0, color);
                        }
                        break;
                    default:
                        continue;
                }
                var rgb = BitConverter.GetBytes(bin.ToArgb());
                Array.Copy(rgb, 0, btys, binIndex, 4);
            }
            // Logs the per-type point totals once per draw through the trace logger, formatted
            // like "RetRbc:120,RetPlt:35".
            GenericLogger<TraceLogger>.RecordInfo("ScatterGraphCtrl2D.DrawRet  CellCounts:<{0}>", string.Join(",", resultCount.Select(n => string.Format("{0}:{1}", n.Key, n.Value))));
        }

        /// <summary>
        /// Draw WNB Data
        /// </summary>
        private void DrawWnb(BitmapData bmpData, byte[] btys, Rectangle drawRect)
        {
            Color bin = Color.Black;
            CellType type = CellType.MaxType;
            int binIndex = 0;
            // light and baseLight start at 0 and are set in each branch before use.
            int light = 0;
            int baseLight = 0;
            foreach (var point in endData)
            {
                binIndex = (drawRect.Bottom - point.Y) * bmpData.Stride;
                binIndex += (point.X + drawRect.Left) * 4;

                type = (CellType)point.ColorType;
                if (filterCells.Contains(type))
                {
                    continue;
                }

                if (grayCells != null && grayCells.Contains(type))
                {
                    light = 127;
                    baseLight = 255 - light;

                    int color = 10 * point.Count;
                    color = color > light ? light : color;
                    color = baseLight + color;

                    bin = Color.FromArgb(64 + color / 2, 64 + color / 2, 64 + color / 2);
                    Array.Copy(BitConverter.GetBytes(bin.ToArgb()), 0, btys, binIndex, 4);
                    continue;
                }

                switch (type)
                {
                    // Blue at one less than 10 per count, capped at 191 over 64: count 1 gives 9 +
                    // 64 = 73, and count 20 or more gives 255.
                    case CellType.WnbGhost:
                        {
                            light = 191;
                            baseLight = 255 - light;

                            int color = 10 * point.Count - 1;
                            color = color > light ? light : color;
                            color = baseLight + color;

                            bin = Color.FromArgb(0, 0, color);
                        }
                        break;
                    // Cyan at 15 per count plus 4, capped at 155 over 100: count 2 gives 134, and
                    // count 11 or more gives 255.
                    case CellType.WnbWbc:
                        {
                            light = 155;
                            baseLight = 255 - light;

                            int color = 15 * point.Count + 4;
                            color = color > light ? light : color;
                            color = baseLight + color;

                            bin = Color.FromArgb(0, color, color);
                        }
                        break;
                    // Always full magenta, whatever the count.
                    case CellType.WnbNrbc:
                        {
                            int color = 255;
                            bin = Color.FromArgb(color, 0, color);
                        }
                        break;
                    // Yellow for WnbBaso and green for WnbLym, both at 20 per count capped at 155
                    // over 100, so count 8 or more gives 255.
                    case CellType.WnbBaso:
                        {
                            light = 155;
                            baseLight = 255 - light;

                            int color = 20 * point.Count;
                            color = color > light ? light : color;
                            color = baseLight + color;

                            bin = Color.FromArgb(color, color, 0);
                        }
                        break;
                    case CellType.WnbLym:
                        {
                            light = 155;
                            baseLight = 255 - light;

                            int color = 20 * point.Count;
                            color = color > light ? light : color;
                            color = baseLight + color;

                            bin = Color.FromArgb(0, color, 0);
                        }
                        break;
                    // Unlisted types are not drawn.
                    default:
                        continue;
                }
                var rgb = BitConverter.GetBytes(bin.ToArgb());
                Array.Copy(rgb, 0, btys, binIndex, 4);
            }
        }

        /// <summary>
        /// Draw RBC VHF Data
        /// </summary>
        private void DrawRbcVhf(BitmapData bmpData, byte[] btys, Rectangle drawRect)
        {
            // RBC VHF draws only RetLfr, RetMfr, RetHfr and RetRbc points, plus grayed types; all
            // others are skipped. Its guide lines are drawn by DrawData after this pass.
            Color bin = Color.Black;
            CellType type = CellType.MaxType;
            int binIndex = 0;
            int light = 0;
            int baseLight = 0;
            foreach (var point in endData)
            {
                binIndex = (drawRect.Bottom - point.Y) * bmpData.Stride;
                binIndex += (point.X + drawRect.Left) * 4;

                type = (CellType)point.ColorType;
                if (filterCells.Contains(type))
                {
                    continue;
                }

                if (grayCells != null && grayCells.Contains(type))
                {
                    light = 127;
                    baseLight = 255 - light;

                    int color = 10 * point.Count;
                    color = color > light ? light : color;
                    color = baseLight + color;

                    bin = Color.FromArgb(64 + color / 2, 64 + color / 2, 64 + color / 2);
                    Array.Copy(BitConverter.GetBytes(bin.ToArgb()), 0, btys, binIndex, 4);
                    continue;
                }

                switch (type)
                {
                    case CellType.RetLfr:
                        {
                            int color;

                            light = 64;
                            baseLight = 128;
                            // RetLfr brightness grows by one per ten counts, truncated, capped at
                            // 64 over a base of 128: count 25 gives 130, and 640 or more gives
                            // 192.
                            color = (int)(0.1 * point.Count);
                            color = color > light ? light : color;
                            color = baseLight + color;

                            bin = Color.FromArgb(color, 0, color);
                        }
                        break;
                    case CellType.RetMfr:
                        {
                            // Fixed colors, independent of count.
                            int color = 90;
                            bin = Color.FromArgb(color, 0, 0);
                        }
                        break;
                    case CellType.RetHfr:
                        {
                            int color = 128;
                            bin = Color.FromArgb(color, 100, 0);
                        }
                        break;
                    case CellType.RetRbc:
                        {
                            light = 127;
                            baseLight = 255 - light;

                            // 30 per count, capped at 127, over 128: count 2 gives 188, and count
                            // 5 or more gives 255.
                            int color = 30 * point.Count;
                            color = color > light ? light : color;
                            color = baseLight + color;

                            bin = Color.FromArgb(0, 0, color);
                        }
                        break;
                    default:
                        continue;
                }
                var rgb = BitConverter.GetBytes(bin.ToArgb());
                Array.Copy(rgb, 0, btys, binIndex, 4);
            }
        }

        /// <summary>
        /// Draw RBC SCT Data
        /// </summary>
        private void DrawRbcSct(BitmapData bmpData, byte[] btys, Rectangle drawRect)
        {
            // RBC SCT uses the VHF rules for RetLfr, RetMfr and RetHfr, draws RetRbc with the
            // 10-per-count rule and the platelet types in cyan; its grid is drawn by DrawData
            // before this pass.
            Color bin = Color.Black;
            CellType type = CellType.MaxType;
            int binIndex = 0;
            int light = 0;
            int baseLight = 0;
            foreach (var point in endData)
            {
                binIndex = (drawRect.Bottom - point.Y) * bmpData.Stride;
                binIndex += (point.X + drawRect.Left) * 4;

                type = (CellType)point.ColorType;
                if (filterCells.Contains(type))
                {
                    continue;
                }

                if (grayCells != null && grayCells.Contains(type))
                {
                    light = 127;
                    baseLight = 255 - light;

                    int color = 10 * point.Count;
                    color = color > light ? light : color;
                    color = baseLight + color;

                    bin = Color.FromArgb(64 + color / 2, 64 + color / 2, 64 + color / 2);
                    Array.Copy(BitConverter.GetBytes(bin.ToArgb()), 0, btys, binIndex, 4);
                    continue;
                }

                switch (type)
                {
                    // RetWbc is not drawn here unless grayed above.
                    case CellType.RetWbc:
                        continue;
                    case CellType.RetLfr:
                        {
                            int color;

                            light = 64;
                            baseLight = 128;
                            color = (int)(0.1 * point.Count);
                            color = color > light ? light : color;
                            color = baseLight + color;

                            bin = Color.FromArgb(color, 0, color);
                        }
                        break;
                    case CellType.RetMfr:
                        {
                            int color = 90;
                            bin = Color.FromArgb(color, 0, 0);
                        }
                        break;
                    case CellType.RetHfr:
                        {
                            int color = 128;
                            bin = Color.FromArgb(color, 100, 0);
                        }
                        break;
                    case CellType.RetRbc:
                        {
                            light = 127;
                            baseLight = 255 - light;

                            int color = 10 * point.Count;
                            color = color > light ? light : color;
                            color = baseLight + color;

                            bin = Color.FromArgb(0, 0, color);
                        }
                        break;
                    // 10 per count, capped at 191, over 64: count 5 gives 114, and 20 or more
                    // gives 255.
                    case CellType.RetPlt:
                    case CellType.RetIpf:
                    case CellType.RetHipf:
                        {
                            light = 191;
                            baseLight = 255 - light;

                            int color = 10 * point.Count;
                            color = color > light ? light : color;
                            color = baseLight + color;

                            bin = Color.FromArgb(0, color, color);
                        }
                        break;
                    default:
                        continue;
                }
                var rgb = BitConverter.GetBytes(bin.ToArgb());
                Array.Copy(rgb, 0, btys, binIndex, 4);
            }
        }
        #endregion draw data
        #endregion Private functions
    }
}
