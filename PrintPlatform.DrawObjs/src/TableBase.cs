/*
 * Defines an abstract table region for print templates. It keeps a list of column definitions and
 * a list of printed rows, and lays them out under a header band in one or more side-by-side column
 * groups. It renders them two ways: on screen in the editor through Draw, using generated sample
 * rows and dotted guide lines, or on paper through Print, using the real rows with millimetre
 * sizes converted to printer pixels. Rows are added one at a time by FillRowData, which builds one
 * cell per column by column type and then marks whether a page's worth of rows has been reached.
 * Changes to header height, row height, height or location recompute RowCountPerColmun, which
 * limits how many rows each group holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using PrintPlatform.Common;
using Quavito.Hematology.Utility;
namespace PrintPlatform.DrawObjs
{
    
    /// <summary>
    /// 打印模板框架操作的表格对象类
    /// </summary>
    [TypeConverter(typeof (TableBaseConverter))]
    public abstract class TableBase : DrawRgn, IDisposable, ICustomSerialize
    {
        #region 数据属性

        /// <summary>
        /// 用于一些特殊的表格的样式
        /// </summary>
        public TableStyle Style { get; set; }

        /// <summary>
        /// Header band height in the template's millimetre units, as Draw and Print convert it with
        /// MmToPixY and MmToPrintPixel. The setter clamps negatives to zero and recomputes
        /// RowCountPerColmun, because the header takes space away from the rows.
        /// </summary>
        [CustomDisplayName("IDS_PROPERTY_HEAD_HEIGHT")]
        [CustomDescription("IDS_PROPERTY_HEAD_HEIGHT_COMMENT")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public int HeaderHeight
        {
            get
            {
                return headerHeight;
            }

            set
            {
                headerHeight = (value < 0) ? 0 : value;
                ReCalculateRowCount();
            }
        }

        /// <summary>
        /// Fill colour of the header band. Draw fills it directly, while Print goes through the
        /// overridable FillHeaderBg.
        /// </summary>
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDisplayName("IDS_PROPERTY_HEADER_BACKGROUND_COLOR")]
        [CustomDescription("IDS_PROPERTY_HEADER_BACKGROUND_COLOR_COMMENT")]
        [DefaultValue(typeof (Color), "White")]
        public Color HeaderBgColor { get; set; }

        /// <summary>
        /// Text colour given to every header cell in DrawHeaderContent. It is not applied to body
        /// rows.
        /// </summary>
        [DefaultValue(typeof (Color), "Black")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDisplayName("IDS_PROPERTY_HEADER_TEXT_COLOR")]
        [CustomDescription("IDS_PROPERTY_HEADER_TEXT_COLOR_COMMENT")]
        public Color HeaderTextColor { get; set; }

        /// <summary>
        /// Chooses which image file GetHeaderLogoImg returns for the header. HeaderLogo_None, or
        /// any type without a path, skips the logo entirely.
        /// </summary>
        [CustomDescription("IDS_PROPERTY_HEADER_LOGO")]
        [CustomDisplayName("IDS_PROPERTY_HEADER_LOGO")]
        [Browsable(true)]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public HeaderLogoType HeaderLogo { get; set; }

        /// <summary>
        /// Logo position and size. On screen all four values are converted from millimetres. On
        /// paper they are scaled by perGroupColWidth / totalFillWeight, except for
        /// HeaderLogo_ReportExplain, whose box is derived from the header height and this
        /// rectangle's aspect ratio.
        /// </summary>
        [CustomDisplayName("IDS_PROPERTY_HEADER_LOGO_RECT")]
        [CustomDescription("IDS_PROPERTY_HEADER_LOGO_RECT")]
        [Browsable(true)]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public Rectangle RectHeaderLogo { get; set; }

        /// <summary>
        /// Number of rows one column group holds. It is written by ReCalculateRowCount and
        /// FillTableContent and is serialized. Both SimulateDrawRow and the top-to-bottom layout in
        /// DrawRowContent rely on it.
        /// </summary>
        [Browsable(false)]
        public int RowCountPerColmun { get; set; }

        /// <summary>
        /// Height of one body row in millimetres, kept as a float. Negative values clamp to zero,
        /// and zero makes ReCalculateRowCount yield no rows, so DrawRowContent draws nothing.
        /// </summary>
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDisplayName("IDS_PROPERTY_ROW_HEIGHT")]
        [CustomDescription("IDS_PROPERTY_ROW_HEIGHT_COMMENT")]
        public float RowHeight
        {
            get
            {
                return rowHeight;
            }

            set
            {
                rowHeight = (value < 0) ? 0 : value;
                ReCalculateRowCount();
            }
        }

        /// <summary>
        /// Holds the group count, the gap between groups, the fill direction and whether separator
        /// lines print. Draw, Print, DrawGroupColumnLine and SimulateDrawRow read it without a null
        /// check, so it must be set before rendering. MaxRowCountPerPage and IsTopToBottomDraw
        /// treat null as a single group.
        /// </summary>
        public TableGroupColumnStyle GroupColumnStyle { get; set; }

        /// <summary>
        /// Table-level font, owned by the table and disposed in Dispose(bool). Cell fonts in
        /// GetCellFont start from the column's font and fall back to this one only when no column
        /// is given.
        /// </summary>
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDescription("IDS_PROPERTY_FONT")]
        [CustomDisplayName("IDS_PROPERTY_FONT")]
        public Font TextFont
        {
            get
            {
                return textFont;
            }

            set
            {
                textFont = value;
            }
        }

        /// <summary>
        /// Defaults to black in the constructor and is serialized with black as its default value.
        /// </summary>
        [CustomDescription("IDS_PROPERTY_TEXT_COLOR")]
        [CustomDisplayName("IDS_PROPERTY_TEXT_COLOR")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public Color TextColor
        {
            get
            {
                return textColor;
            }

            set
            {
                textColor = value;
            }
        }

        /// <summary>
        /// Returns a new list of new TableColumn objects, each built from the current column. Edits
        /// to the returned list do not reach the table; replace the columns through UpdateColumns
        /// instead.
        /// </summary>
        [Browsable(false)]
        [CustomCategory("IDS_PRINT_PROPERTY_ADVANCE")]
        [CustomDescription("IDS_PROPERTY_TABLE_COL_COLLECTION_COMMENT")]
        [CustomDisplayName("IDS_PROPERTY_TABLE_COL_COLLECTION")]
        public List<TableColumn> CurrentColumns
        {
            get
            {
                return columnCollection.Select(p => new TableColumn(p)).ToList();
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so any change to it changes what Print draws.
        /// UpdatePrintRows and ClearSetData dispose its rows.
        /// </summary>
        [Browsable(false)]
        public List<TableRow> CurrentPrintRows
        {
            get
            {
                return rowCollenction;
            }
        }

        /// <summary>
        /// Capacity of one page: rows per group times the number of groups, with a null style
        /// counting as one group. For example, 20 rows per group and 3 groups give 60. A Count of 0
        /// gives 0 here, although drawing treats it as one group.
        /// </summary>
        [Browsable(false)]
        public int MaxRowCountPerPage
        {
            get
            {
                int maxRowCountPerGroup = RowCountPerColmun;
                int maxGroupCount = GroupColumnStyle == null ? 1 : GroupColumnStyle.Count;
                return maxRowCountPerGroup * maxGroupCount;
            }
        }
        #endregion

        #region 构造

        /// <summary>
        /// The rectangle is given in template millimetres. Assigning RowHeight runs
        /// ReCalculateRowCount against the rectangle just set while HeaderHeight is still zero. For
        /// example, a height of 100 with a row height of 4 gives 25 rows per group. The font
        /// created here belongs to the table.
        /// </summary>
        public TableBase(int x, int y, int width, int height)
        {
            Rectangle = new Rectangle(x, y, width, height);

            RowHeight = 4;
            IsPrint = true; //默认为true
            EveryPagePrint = true;
            PageRepeatPrint = false;
            textFont = new Font("新宋体", 9, FontStyle.Regular, GraphicsUnit.Point);
            textColor = Color.Black;
        }

        #endregion

        #region 方法

        /// <summary>
        /// 设置表格列集合数据
        /// </summary>
        /// <param name="cols">设置的列集合数据</param>
        public void UpdateColumns(List<TableColumn> cols)
        {
            // A null list is ignored and the current columns stay. Otherwise the given list itself
            // is stored, not copied, so the caller and the table share it, and Dispose later
            // disposes its columns.
            if (cols == null)
            {
                return ;
            }

            columnCollection = cols;
        }

        /// <summary>
        /// 更新当前打印行集合数据
        /// </summary>
        /// <param name="rows">准备设置给表格的打印行集合数据</param>
        public void UpdatePrintRows(List<TableRow> rows)
        {
            // Every row already held is disposed before the list is replaced. Rows obtained
            // earlier through CurrentPrintRows become unusable, and passing back the list
            // currently held would dispose the very rows it keeps.
            if (rowCollenction != null)
            {
                rowCollenction.ForEach(p => p.Dispose());
            }

            // A null argument becomes an empty list, so ClearSetData, FillRowData and Print can
            // iterate without a null check.
            rowCollenction = rows == null ? new List<TableRow>() : rows;
        }

        /// <summary>
        /// 获取当前表格对象支持的列类型集合
        /// </summary>
        /// <returns>表格当前支持的列类型描述集合</returns>
        public virtual List<string> GetSupportColumnType()
        {
            // The base table supports no column types. Derived tables override this to list
            // theirs.
            return new List<string>();
        }

        /// <summary>
        /// 清空设置数据
        /// </summary>
        public override void ClearSetData()
        {
            // The base data is cleared first. The rows are then disposed and the same list
            // instance is emptied, so anyone holding CurrentPrintRows sees an empty list. The
            // method expects the list to be non-null, which holds until Dispose sets it to null.
            base.ClearSetData();

            rowCollenction.ForEach(p => p.Dispose());
            rowCollenction.Clear();
        }

        /// <summary>
        /// 填充表头行数据
        /// </summary>
        /// <param name="headerData">填充的表头行数据</param>
        /// <returns>是否成功</returns>
        public bool FillHeaderRowData(TableRowData headerData)
        {
            // A null header returns false and changes nothing.
            if (headerData == null)
            {
                return false;
            }

            // Each column's HeaderText is looked up by its ColumnType, and a missing entry becomes
            // empty text. Only Print shows HeaderText; the editor uses GetColumnDisplayName
            // instead.
            foreach (TableColumn col in columnCollection)
            {
                TableCellData cellData = headerData.GetCellData(col.ColumnType);
                col.HeaderText = cellData == null ? string.Empty : cellData.Content;
            }

            return true;
        }

        /// <summary>
        /// The base table accepts the category names, ignores them and reports success.
        /// </summary>
        public virtual bool FillCategoryNames(List<string> categoryNames)
        {
            return true;
        }

        /// <summary>
        /// 填充打印行数据
        /// </summary>
        /// <param name="rowData">填充的打印行数据</param>
        /// <returns>是否成功</returns>
        public bool FillRowData(TableRowData rowData)
        {
            // A null row returns false and adds nothing.
            if (rowData == null)
            {
                return false;
            }

            if (rowCollenction == null)
            {
                rowCollenction = new List<TableRow>();
            }

            // One cell is built per column in column order, so cell index i belongs to column i.
            // GetCellTextStyle is evaluated before SetData runs, so the style is seeded from the
            // new cell's alignment and colours. A column without data gets empty text with a null
            // style and font, the same values the helper methods return for empty properties.
            TableRow row = new TableRow(this);
            foreach (TableColumn col in columnCollection)
            {
                TableCell item = new TableCell(col, false);
                TableCellData cellData = rowData.GetCellData(col.ColumnType);
                if (cellData != null)
                {
                    item.SetData(cellData.Content, GetCellTextStyle(item, cellData.TextStyle), GetCellFont(col, cellData.FontProperty));
                }
                else
                {
                    item.SetData(string.Empty, null, null);
                }
                row.Cells.Add(item);
            }

            rowCollenction.Add(row);

            // Re-evaluates whether the page is full after each added row. See
            // UpdataCurrentPageFillDataState for how the flag is set.
            UpdataCurrentPageFillDataState();
            return true;
        }

        /// <summary>
        /// 获取列显示的名称
        /// </summary>
        /// <param name="columnType">列类型</param>
        /// <param name="isHeader">是否表头</param>
        /// <returns>名称</returns>
        public virtual string GetColumnDisplayName(string columnType, bool isHeader = false)
        {
            // The editor's header text comes from this method, so the base table shows blank
            // headers on screen until an override supplies names.
            return string.Empty;
        }

        /// <summary>
        /// 增加对编辑时需要显示的位图绘画处理
        /// </summary>
        /// <param name="g">图形</param>
        public override void Draw(Graphics g)
        {
            // Editor rendering in screen pixels. Group widths subtract the gaps before dividing: a
            // width of 600, 3 groups and a 20 px interval give (600 - 40) / 3 = 186 per group.
            // Groups start at the evenly divided positions X, X+200 and X+400, and every group
            // after the first is shifted right by half the interval.
            try
            {
                Rectangle rect = DrawTextRect.GetNormalizedRectangle(Rectangle);
                int headerHeight = UnitChange.MmToPixY(HeaderHeight);
                int perRowHeight = (int)(UnitChange.MmToPixY(RowHeight));
                int groupIntervalSize = UnitChange.MmToPixX(GroupColumnStyle.Interval);
                int centerInterval = groupIntervalSize / 2;
                int groupCount = GroupColumnStyle.Count;
                // A Count of zero or less is drawn as one group, so the width division never
                // divides by zero.
                groupCount = Math.Max(1, groupCount);
                int perGroupColWidth = (rect.Width - (groupCount - 1) * groupIntervalSize) / groupCount;
                int totalFillWeight = columnCollection.Sum(p => p.FillWeight);
                FillBackColor(g, rect);
                using (Pen tablePen = new Pen(BorderLineColor, BorderLineWidth))
                {
                    DrawBorderLine(g, Style.BorderStyle, rect, tablePen, false);
                    PrintBorderStyle headerBorderStyle = Style.PrintHeaderBottomBorder ? PrintBorderStyle.Bottom : PrintBorderStyle.None;
                    // When a ParamCategory column exists, no header separator line is drawn.
                    if (!columnCollection.Exists(c => c.ColumnType == "ParamCategory"))
                    {
                        DrawHeaderBottomLine(g, headerBorderStyle, rect, tablePen, headerHeight - 3, false);
                    }
                    Rectangle headerRect = rect;
                    headerRect.Height = headerHeight;
                    using (Brush headerBrush = new SolidBrush(HeaderBgColor))
                    {
                        g.FillRectangle(headerBrush, headerRect);
                    }

                    DrawGroupColumnLine(g, tablePen, rect, false);
                    DrawHeaderContent(g, rect, headerHeight, groupCount, perGroupColWidth, centerInterval, totalFillWeight, false);
                    // Sample rows are generated fresh on every draw. The finally block disposes
                    // them even when drawing throws.
                    List<TableRow> sampleRows = SimulateDrawRow();
                    try
                    {
                        DrawRowContent(g, rect, groupCount, headerHeight, perRowHeight, perGroupColWidth, totalFillWeight, centerInterval, sampleRows, false);
                    }
                    finally
                    {
                        sampleRows.ForEach(p => p.Dispose());
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception is logged. Only those that ExceptionHelper marks as critical are
                // rethrown; any other stops the draw and leaves whatever was already painted.
                ExceptionLog.WriteToLogFile(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Paints only when IsPrint is set. It is virtual so derived tables can change how the
        /// header band is filled on paper.
        /// </summary>
        protected virtual void FillHeaderBg(Graphics g, Rectangle rect)
        {
            if (IsPrint)
            {
                using (Brush headerBrush = new SolidBrush(HeaderBgColor))
                {
                    g.FillRectangle(headerBrush, rect);
                }
            }
        }

        /// <summary>
        /// 进行打印纸的绘画处理
        /// </summary>
        /// <param name="g">打印纸图形</param>
        public override void Print(Graphics g)
        {
            // When IsPrint is false nothing is printed at all.
            if (IsPrint)
            {
                // 像素单位计算
                Rectangle rect = new Rectangle(Rectangle.X, Rectangle.Y, Rectangle.Width, Rectangle.Height);
                // The rectangle copy is converted from millimetres to device pixels using the
                // printer's own DPI, horizontally and vertically each on its own axis.
                int dpiX = Convert.ToInt32(g.DpiX), dpiY = Convert.ToInt32(g.DpiY);
                rect.X = UnitChange.MmToPrintPixel(dpiX, rect.X);
                rect.Y = UnitChange.MmToPrintPixel(dpiY, rect.Y);
                rect.Width = UnitChange.MmToPrintPixel(dpiX, rect.Width);
                rect.Height = UnitChange.MmToPrintPixel(dpiY, rect.Height);
                int headerHeight = UnitChange.MmToPrintPixel(dpiY, HeaderHeight);
                // On paper the header separator sits one millimetre above the bottom of the
                // header, whereas the editor places it 3 pixels above.
                int altheaderheight = UnitChange.MmToPrintPixel(dpiY, HeaderHeight - 1);
                // The float DPI is passed so the float row height goes through the float
                // conversion.
                int perRowHeight = UnitChange.MmToPrintPixel((float)dpiY, RowHeight);
                int groupIntervalSize = UnitChange.MmToPrintPixel(dpiX, GroupColumnStyle.Interval);
                int centerInterval = groupIntervalSize / 2;
                int groupCount = GroupColumnStyle.Count;
                groupCount = Math.Max(1, groupCount);
                int perGroupColWidth = (rect.Width - (groupCount - 1) * groupIntervalSize) / groupCount;
                int totalFillWeight = columnCollection.Sum(p => p.FillWeight);
                try
                {
                    FillBackColor(g, rect);
                    using (Pen tablePen = new Pen(BorderLineColor, BorderLineWidth))
                    {
                        Rectangle headerRect = rect;
                        headerRect.Height = headerHeight;
                        // The header band is filled before the border and separator lines, so the
                        // fill does not cover them.
                        FillHeaderBg(g, headerRect);
                        DrawBorderLine(g, Style.BorderStyle, rect, tablePen, true);
                        
                        PrintBorderStyle headerBorderStyle = Style.PrintHeaderBottomBorder ? PrintBorderStyle.Bottom : PrintBorderStyle.None;
                        //表头处理 如果是表头分类模式 不打印表头分类线
                        if (!columnCollection.Exists(c => c.ColumnType == "ParamCategory"))
                        {
                            DrawHeaderBottomLine(g, headerBorderStyle, rect, tablePen, altheaderheight, true);
                        }
                        DrawGroupColumnLine(g, tablePen, rect, true);
                        DrawHeaderContent(g, rect, headerHeight, groupCount, perGroupColWidth, centerInterval, totalFillWeight, true);

                        // 实际内容处理
                        DrawRowContent(g, rect, groupCount, headerHeight, perRowHeight, perGroupColWidth, totalFillWeight, centerInterval, rowCollenction, true);
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLog.WriteToLogFile(ex);
                    if (ExceptionHelper.IsCritialException(ex))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// 拖动句柄时执行的代码，需重载以支持其它种类的DrawObject
        /// </summary>
        /// <param name="point">目标位置</param>
        /// <param name="handlePos">句柄位置</param>
        public override void MoveHandleTo(Point point, HandlePosition handlePos)
        {
            // Dragging a handle can change the height, so the row count is recomputed after the
            // base class applies the move.
            base.MoveHandleTo(point, handlePos);
            ReCalculateRowCount();
        }

        /// <summary>
        /// 规范化
        /// </summary>
        public override void Normalize()
        {
            // Recomputed after the base call so the count uses the adjusted rectangle.
            base.Normalize();
            ReCalculateRowCount();
        }

        /// <summary>
        /// Each entry pairs a field name and type with the current value, followed by an empty or
        /// default value of the same type. The font is stored as a LOGFONT from GetLogFont, with
        /// ConvertToFont passed alongside to turn it back into a Font. Derived tables can override
        /// this to add their own fields.
        /// </summary>
        public virtual List<SerialFieldInfo> CreateSerializeFields()
        {
            List<SerialFieldInfo> fieldsInfo = new List<SerialFieldInfo>
            {
                new SerialFieldInfo("TextFont", typeof (LOGFONT),
                                    DrawObject.GetLogFont(textFont), LOGFONT.Empty,
                                    DrawObject.ConvertToFont, null),
                new SerialFieldInfo("Rectangle", typeof (Rectangle), Rectangle, default(Rectangle), null, null),
                new SerialFieldInfo("GroupColumnStyle", typeof (TableGroupColumnStyle), GroupColumnStyle,
                                    new TableGroupColumnStyle(), null, null),
                new SerialFieldInfo("RowHeight", typeof (float), RowHeight, 0, null, null),
                new SerialFieldInfo("RowCountPerColmun", typeof (int), RowCountPerColmun, default(int), null, null),
                new SerialFieldInfo("HeaderHeight", typeof (int), HeaderHeight, default(int), null, null),
                new SerialFieldInfo("Style", typeof(TableStyle), Style, new TableStyle(), null, null),
                new SerialFieldInfo("IsPrintBorderLine", typeof (bool), IsPrintBorderLine, default(bool), null, null),
                new SerialFieldInfo("BackColor", typeof (Color), BackColor, Color.White, null, null),
                new SerialFieldInfo("UniqueID", typeof (int), UniqueID, default(int), null, null),
                new SerialFieldInfo("PrintID", typeof (string), PrintID, string.Empty, null, null),
                new SerialFieldInfo("PageRepeatPrint", typeof (bool), PageRepeatPrint, default(bool), null, null),
                new SerialFieldInfo("IsPrint", typeof (bool), IsPrint, default(bool), null, null),
                new SerialFieldInfo("EveryPagePrint", typeof (bool), EveryPagePrint, default(bool), null, null),
                new SerialFieldInfo("BorderLineWidth", typeof (int), BorderLineWidth, default(int), null, null),
                new SerialFieldInfo("BorderLineStyle", typeof (DashStyle), BorderLineStyle, DashStyle.Solid, null, null),
                new SerialFieldInfo("BorderLineColor", typeof (Color), BorderLineColor, Color.Black, null, null),
                new SerialFieldInfo("TextColor", typeof (Color), TextColor, Color.Black, null, null)
            };
            return fieldsInfo;
        }


        public virtual List<SerialFieldInfo> CreateSerializeFields(string objVersion)
        {
            // The version is ignored here, so every version yields the same field list.
            return CreateSerializeFields();
        }

        /// <summary>
        /// 左侧X坐标点
        /// </summary>
        /// <returns></returns>
        public override int LeftX()
        {
            // These edge and size accessors read the inherited rectangle field directly.
            return rectangle.Left;
        }

        /// <summary>
        /// 右侧X坐标点
        /// </summary>
        /// <returns></returns>
        public override int RightX()
        {
            return rectangle.Right;
        }

        /// <summary>
        /// 底侧Y坐标点
        /// </summary>
        /// <returns></returns>
        public override int BottomY()
        {
            return rectangle.Bottom;
        }

        /// <summary>
        /// 顶侧Y坐标点
        /// </summary>
        /// <returns></returns>
        public override int TopY()
        {
            return rectangle.Top;
        }

        /// <summary>
        /// 高度
        /// </summary>
        /// <returns></returns>
        public override int Height()
        {
            return rectangle.Height;
        }

        /// <summary>
        /// 宽度
        /// </summary>
        /// <returns></returns>
        public override int Width()
        {
            return rectangle.Width;
        }

        /// <summary>
        /// 设置高度
        /// </summary>
        /// <param name="height"></param>
        public override void SetHeight(int height)
        {
            // The new height changes how many rows fit, so the row count is recomputed.
            rectangle.Height = height;
            ReCalculateRowCount();
        }

        /// <summary>
        /// 设置宽度
        /// </summary>
        /// <param name="width"></param>
        public override void SetWidth(int width)
        {
            // Width only affects column widths, which are computed at draw time, so no recount is
            // needed here.
            rectangle.Width = width;
        }

        /// <summary>
        /// 设置位置
        /// </summary>
        /// <param name="pt"></param>
        public void SetLocation(Point pt)
        {
            // Writes the field directly, then recounts rows.
            rectangle.Location = pt;
            ReCalculateRowCount();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Releases the font, columns and rows through Dispose(true). Finalization is then
            // suppressed, since nothing is left for the finalizer to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region 工具类方法

        /// <summary>
        /// Copies this table's layout into another table. HeaderHeight and RowHeight go through
        /// their setters, which recount rows on the target's rectangle, and RowCountPerColmun is
        /// then overwritten with this table's value. The font is cloned, the style objects and
        /// columns are built anew, and the row list is new but holds the same TableRow objects.
        /// Disposing or clearing rows in either table therefore disposes them for both.
        /// </summary>
        protected void FillTableContent(TableBase table, bool isSameUniqueID)
        {
            table.HeaderHeight = HeaderHeight;
            table.RowHeight = RowHeight;
            table.RowCountPerColmun = RowCountPerColmun;
            table.TextFont = (Font)TextFont.Clone();
            table.Style = new TableStyle(Style);
            table.GroupColumnStyle = new TableGroupColumnStyle(GroupColumnStyle);
            table.columnCollection = columnCollection.Select(p => new TableColumn(p)).ToList();
            table.rowCollenction = new List<TableRow>(rowCollenction);
            FillDrawObjectFields(table, isSameUniqueID);
        }

        /// <summary>
        /// Only the managed path releases anything. Each member is set to null after disposal, so a
        /// second call does nothing. Any later call that iterates columnCollection or
        /// rowCollenction would then fail on null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (TextFont != null)
                {
                    TextFont.Dispose();
                    TextFont = null;
                }
                if (columnCollection != null)
                {
                    columnCollection.ForEach(p => p.Dispose());
                    columnCollection = null;
                }
                if (rowCollenction != null)
                {
                    rowCollenction.ForEach(p => p.Dispose());
                    rowCollenction = null;
                }
            }
        }

        /// <summary>
        /// The finalizer calls Dispose(false), which releases nothing in this class.
        /// </summary>
        ~TableBase()
        {
            Dispose(false);
        }

        /// <summary>
        /// 重新计算行数
        /// </summary>
        private void ReCalculateRowCount()
        {
            // Both values are in millimetres. Height 100, header 10 and row height 4 give 90 / 4 =
            // 22.5, which truncates to 22. If the header is taller than the table, the result is
            // negative, and DrawRowContent treats that like zero.
            int height = Rectangle.Height - HeaderHeight;
            RowCountPerColmun = (int)(RowHeight <= 0 ? 0 : height / RowHeight);
        }

        private void FillBackColor(Graphics g, Rectangle rect)
        {
            // Painted first so that everything drawn after it sits on top of the background.
            using (Brush backBrush = new SolidBrush(BackColor))
            {
                g.FillRectangle(backBrush, rect);
            }
        }

        /// <summary>
        /// Each of the four edges is tested against the border flags on its own.
        /// </summary>
        private void DrawBorderLine(Graphics g, PrintBorderStyle borderStyle, Rectangle rect, Pen pen, bool isPrinting)
        {
            DrawBorderLine(g, pen, borderStyle, PrintBorderStyle.Top, new Point(rect.X, rect.Y), new Point(rect.Right, rect.Y), isPrinting);
            DrawBorderLine(g, pen, borderStyle, PrintBorderStyle.Bottom, new Point(rect.X, rect.Bottom), new Point(rect.Right, rect.Bottom), isPrinting);
            DrawBorderLine(g, pen, borderStyle, PrintBorderStyle.Left, new Point(rect.X, rect.Y), new Point(rect.X, rect.Bottom), isPrinting);
            DrawBorderLine(g, pen, borderStyle, PrintBorderStyle.Right, new Point(rect.Right, rect.Y), new Point(rect.Right, rect.Bottom), isPrinting);
        }

        /// <summary>
        /// The border style is a flag set, and an edge is drawn when its bit is present. For
        /// example, with Top|Bottom set, the Left edge is skipped on paper but drawn dotted in the
        /// editor as a guide.
        /// </summary>
        protected void DrawBorderLine(Graphics g, Pen pen, PrintBorderStyle borderStyle, PrintBorderStyle position, Point start, Point end, bool isPrinting)
        {
            DashStyle lineStyle = BorderLineStyle;
            bool drawLine = (borderStyle & position) == position;
            if (!drawLine && !isPrinting)
            {
                drawLine = true;
                lineStyle = DashStyle.Dot;
            }

            if (!drawLine)
            {
                return;
            }

            DrawLineWithStyle(g, pen, lineStyle, start, end);
        }


        /// <summary>
        ///     绘制行的（没有坐标位置限制）边框
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="borderStyle"></param>
        /// <param name="position"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="isPrinting"></param>
        protected void DrawRowBorderLine(Graphics g, Pen pen, PrintBorderStyle borderStyle, PrintBorderStyle position, Point start, Point end, bool isPrinting)
        {
            DashStyle lineStyle = BorderLineStyle;
            bool drawLine = (borderStyle & position) == position;
            //打印浏览时，不需要强制画边框
            if (!drawLine)
            {
                return;
            }

            DrawLineWithStyle(g, pen, lineStyle, start, end);
        }

        private void DrawLineWithStyle(Graphics g, Pen pen, DashStyle lineStyle, Point start, Point end)
        {
            // The shared pen's dash style is changed only for this one line and then restored, so
            // callers keep their own style.
            DashStyle saveStyle = pen.DashStyle;
            pen.DashStyle = lineStyle;
            g.DrawLine(pen, start, end);
            pen.DashStyle = saveStyle;
        }

        private void DrawHeaderBottomLine(Graphics g, PrintBorderStyle headerBorderStyle, Rectangle rect, Pen pen, int headerHeight, bool isPrinting)
        {
            // The line is placed at the given offset below the table top. Its Bottom flag comes
            // from Style.PrintHeaderBottomBorder, so when that is off the line appears only as a
            // dotted guide in the editor.
            int y = rect.Y + headerHeight;
            DrawBorderLine(g, pen, headerBorderStyle, PrintBorderStyle.Bottom, new Point(rect.X, y), new Point(rect.Right, y), isPrinting);
        }

        /// <summary>
        /// Draws the vertical separators between groups. When separators are not to be printed, the
        /// editor still shows them as DashDotDot guides.
        /// </summary>
        private void DrawGroupColumnLine(Graphics g, Pen pen, Rectangle rect, bool isPrinting)
        {
            DashStyle lineStyle = BorderLineStyle;
            bool isDrawLine = GroupColumnStyle.PrintGroupColumnLine;
            if (!isDrawLine && !isPrinting)
            {
                isDrawLine = true;
                lineStyle = DashStyle.DashDotDot;
            }

            if (!isDrawLine)
            {
                return;
            }

            DashStyle saveStyle = pen.DashStyle;
            try
            {
                pen.DashStyle = lineStyle;
                int groupCount = GroupColumnStyle.Count;
                // With one group or fewer there is no separator to draw. The start at rect.X is
                // skipped because the left border already covers it. For example, a width of 600
                // with 3 groups puts lines at X+200 and X+400.
                if (groupCount > 1)
                {
                    List<int> groupColumnStartXCollection = ComputeGroupColumnStartX(rect, groupCount);
                    foreach (int x in groupColumnStartXCollection)
                    {
                        if (x == rect.X)
                        {
                            continue;
                        }

                        g.DrawLine(pen, x, rect.Y, x, rect.Bottom);
                    }
                }
            }
            finally
            {
                // Restored in finally so a drawing failure still hands the pen back in its
                // original style.
                pen.DashStyle = saveStyle;
            }
        }

        /// <summary>
        /// 计算组列起始横坐标坐标位置
        /// </summary>
        /// <param name="rect">表格区域</param>
        /// <param name="groupCount">组列个数</param>
        /// <returns>组列起始横坐标集合</returns>
        protected static List<int> ComputeGroupColumnStartX(Rectangle rect, int groupCount)
        {
            // Zero or negative counts return an empty list. The width is divided evenly and the
            // remainder is left at the right edge: a width of 601 with 3 groups gives X, X+200 and
            // X+400.
            List<int> groupColumnStartXCollection = new List<int>();
            if (groupCount == 0)
            {
                return groupColumnStartXCollection;
            }

            int perGroupColWidth = rect.Width / groupCount;
            for (int i = 0; i < groupCount; i++)
            {
                groupColumnStartXCollection.Add(rect.X + perGroupColWidth * i);
            }

            return groupColumnStartXCollection;
        }

        protected static string GetHeaderLogoImg(HeaderLogoType type)
        {
            // Relative paths are resolved against the process's current directory when
            // Image.FromFile opens them. None and unknown types return empty text, and the caller
            // then skips the logo.
            string strImgPath = string.Empty;
            switch (type)
            {
                case HeaderLogoType.HeaderLogo_ReportExplain:
                    strImgPath = @".\PrintTemplate\ReportExplain\ReportExplainLogo.jpg";
                    break;
                case HeaderLogoType.HeaderLogo_MicroScopic:
                    strImgPath = @".\PrintTemplate\MicroScopic\MicroScopicLogo.jpg";
                    break;
                case HeaderLogoType.HeaderLogo_None:
                default:
                    break;
            }
            return strImgPath;
        }

        /// <summary>
        /// 绘制表头表格内容
        /// </summary>
        /// <param name="g">图形</param>
        /// <param name="rect">表格区域</param>
        /// <param name="headerHeight">表头高度</param>
        /// <param name="groupCount">组列数量</param>
        /// <param name="perGroupColWidth">每组列宽</param>
        /// <param name="halfInterval">生成的是间距的一半单位</param>
        /// <param name="totalFillWeight">总列宽</param>
        /// <param name="isPrinting">是打印还是显示</param>
        private void DrawHeaderContent(Graphics g, Rectangle rect, int headerHeight, int groupCount, int perGroupColWidth, int halfInterval, int totalFillWeight, bool isPrinting)
        {
            // With no columns, no groups or a zero total weight there is nothing to lay out. The
            // zero-weight check also prevents division by zero in the width formula.
            if (columnCollection.Count <= 0 || groupCount <= 0 || totalFillWeight <= 0)
            {
                return;
            }

            List<int> groupColumnStartXCollection = ComputeGroupColumnStartX(rect, groupCount);
            if (groupColumnStartXCollection.Count != groupCount)
            {
                return;
            }

            using (new StringFormat { })
            {
                for (int i = 0; i < groupCount; i++)
                {
                    int startX = groupColumnStartXCollection[i];
                    // Each group after the first starts half an interval to the right of its
                    // evenly divided position, leaving part of the gap on each side of the
                    // separator.
                    if (i > 0)
                    {
                        startX += halfInterval;
                    }

                    foreach (TableColumn cur in columnCollection)
                    {
                        using (TableCell item = new TableCell(cur, true))
                        {
                            // The logo is loaded and drawn inside the column loop. Its position is
                            // relative to the table's top-left corner, not to the current column,
                            // so every pass paints it at the same place.
                            if (HeaderLogo != HeaderLogoType.HeaderLogo_None)
                            {
                                string strImgPath = GetHeaderLogoImg(HeaderLogo);
                                if (strImgPath != string.Empty)
                                {
                                    Image headerImg = null;
                                    try
                                    {
                                        headerImg = Image.FromFile(strImgPath);

                                        // On paper the logo rectangle is scaled like a column
                                        // weight. For example, X = 5 with perGroupColWidth 800 and
                                        // totalFillWeight 100 gives 40 px.
                                        int imgX = isPrinting ? RectHeaderLogo.X * perGroupColWidth / totalFillWeight : UnitChange.MmToPixX(RectHeaderLogo.X);
                                        int imgY = isPrinting ? RectHeaderLogo.Y * perGroupColWidth / totalFillWeight : UnitChange.MmToPixX(RectHeaderLogo.Y);
                                        int imageWidth = isPrinting ? RectHeaderLogo.Width * perGroupColWidth / totalFillWeight : UnitChange.MmToPixX(RectHeaderLogo.Width);
                                        int imageHeight = isPrinting ? RectHeaderLogo.Height * perGroupColWidth / totalFillWeight : UnitChange.MmToPixX(RectHeaderLogo.Height);

                                        // On paper the ReportExplain logo is fitted to the header
                                        // instead. With a header of 120 px the height is 80, it is
                                        // centred at Y 20 and indented by 30, and its width
                                        // follows the RectHeaderLogo aspect ratio: 40×20 gives
                                        // 160. A zero logo height throws, the catch logs it, and
                                        // the header text is still drawn.
                                        if (isPrinting && HeaderLogo == HeaderLogoType.HeaderLogo_ReportExplain)
                                        {
                                            imgX = headerHeight / 4;
                                            imageHeight = headerHeight * 2 / 3;
                                            imgY = (headerHeight - imageHeight) / 2;
                                            imageWidth = imageHeight * RectHeaderLogo.Width / RectHeaderLogo.Height;
                                        }

                                        g.DrawImage(headerImg, new Rectangle(rect.X + imgX, rect.Y + imgY, imageWidth, imageHeight));
                                    }
                                    catch (Exception ex)
                                    {
                                        ExceptionLog.WriteToLogFile(ex);
                                    }
                                    finally
                                    {
                                        if (headerImg != null)
                                        {
                                            headerImg.Dispose();
                                        }
                                    }
                                }
                            }

                            // Paper shows the text set by FillHeaderRowData; the editor shows the
                            // column type's display name.
                            item.Text = isPrinting ? cur.HeaderText : GetColumnDisplayName(cur.ColumnType, true);
                            item.TextColor = HeaderTextColor;
                            // Column width is proportional to its fill weight: weight 30 of 100 in
                            // a 186 px group gives 55. Integer truncation can leave the columns a
                            // few pixels short of the group width.
                            int curColWidth = cur.FillWeight * perGroupColWidth / totalFillWeight;
                            item.SetDrawRetangle(new Rectangle(new Point(startX, rect.Y), new Size(curColWidth, headerHeight)));
                            item.Draw(g);
                            startX += curColWidth;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 绘制表格行数据
        /// </summary>
        /// <param name="g">图形</param>
        /// <param name="rect">表格区域</param>
        /// <param name="groupCount">组列数量</param>
        /// <param name="headerHeight">表头高度</param>
        /// <param name="rowHeight">每行数据高度</param>
        /// <param name="perGroupColWidth">每组列宽</param>
        /// <param name="totalFillWeight">总列宽</param>
        /// <param name="halfInterval">生成的是间距的一半单位</param>
        /// <param name="rows">行集合</param>
        /// <param name="isPrinting">是打印还是显示</param>
        protected virtual void DrawRowContent(Graphics g, Rectangle rect, int groupCount, int headerHeight, int rowHeight, int perGroupColWidth, int totalFillWeight, int halfInterval, List<TableRow> rows, bool isPrinting)
        {
            // With no columns, or a row count of zero or less, nothing is drawn. This also keeps
            // the divisions by perGroupRowCount below from dividing by zero.
            if (columnCollection.Count <= 0 || RowCountPerColmun <= 0)
            {
                return;
            }

            if (groupCount <= 0 || totalFillWeight <= 0)
            {
                return;
            }

            List<int> groupColumnStartXCollection = ComputeGroupColumnStartX(rect, groupCount);
            if (groupColumnStartXCollection.Count != groupCount)
            {
                return;
            }

            int contentStartY = rect.Y + headerHeight;
            int rowCount = rows.Count;
            int perGroupRowCount = RowCountPerColmun;
            bool isTopToBottom = IsTopToBottomDraw();

            // The widest reference-range text is measured across every row, including rows not
            // drawn, and handed to each cell so that range columns line up.
            float maxUpLowLen = 0;
            //计算正反向参考值都是数值的情况下的最大长度
            for (int i = 0; i < rowCount; i++)
            {
                foreach (TableCell cell in rows[i].Cells)
                {
                    if (cell.RelatedCol.ColumnType.Equals("ParamRange"))
                    {
                        float upLowLen = cell.CalcMaxUpLowStringLen(g);
                        if (upLowLen > maxUpLowLen)
                        {
                            maxUpLowLen = upLowLen;
                        }
                    }
                }
            }

            //填充数据
            for (int i = 0; i < rowCount; i++)
            {
                int groupColIndex = isTopToBottom ? i / perGroupRowCount : i % groupCount;
                int rowIndexInPage = isTopToBottom ? i % perGroupRowCount : i / groupCount;
                // In top-to-bottom order, the first row beyond the page's capacity (20 × 3 = 60 in
                // the example) ends drawing.
                if (groupColIndex >= groupCount)
                {
                    return;
                }

                int startX = groupColumnStartXCollection[groupColIndex];
                if (groupColIndex > 0)
                {
                    startX += halfInterval;
                }

                // Rows start directly below the header, one row height apart.
                int startY = contentStartY + rowIndexInPage * rowHeight;

                //一行中，每一列的内容
                foreach (TableCell cell in rows[i].Cells)
                {
                    // Widths use the same fill-weight formula as the header, so body cells line up
                    // under their header cells.
                    int curColWidth = cell.RelatedCol.FillWeight * perGroupColWidth / totalFillWeight;
                    cell.SetDrawRetangle(new Rectangle(new Point(startX, startY), new Size(curColWidth, rowHeight)));
                    cell.SetMaxTextStringLen(maxUpLowLen);
                    cell.SetUsePix(isPrinting);
                    cell.Draw(g);
                    startX += curColWidth;
                }
            }
        }

        protected bool IsTopToBottomDraw()
        {
            // A missing style, or a group count of zero or less, falls back to top-to-bottom.
            // Otherwise only the TopToBottom direction returns true.
            if (GroupColumnStyle == null || GroupColumnStyle.Count <= 0)
            {
                return true;
            }

            if (GroupColumnStyle.Direction != TableGroupColumnFillDirection.TopToBottom)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// 模拟生成行内容
        /// </summary>
        /// <returns>行集合</returns>
        private List<TableRow> SimulateDrawRow()
        {
            // Fills every slot on a page with placeholder rows: Count × RowCountPerColmun rows
            // numbered continuously across groups, so group 1 starts at index RowCountPerColmun.
            // Count is read without the Math.Max clamp, so a Count of zero produces no sample
            // rows. The caller must dispose the rows.
            List<TableRow> rows = new List<TableRow>();
            int groupCount = GroupColumnStyle.Count;
            int rowCount = RowCountPerColmun;
            for (int i = 0; i < groupCount; i++)
            {
                for (int j = 0; j < rowCount; j++)
                {
                    TableRow row = new TableRow(this);
                    foreach (TableColumn col in columnCollection)
                    {
                        TableCell cell = new TableCell(col, false);
                        cell.Text = SimulateCellDefValue(j + i * rowCount, col.ColumnType);
                        row.Cells.Add(cell);
                    }

                    rows.Add(row);
                }
            }

            return rows;
        }

        private static string SimulateCellDefValue(int rowIndex, string colType)
        {
            // Sequence columns show the row index.
            if (colType == "ParamSeq" || colType == "ChromaSeq")
            {
                return rowIndex.ToString();
            }

            //项目小标记
            if (colType == "ParamReseachMark")
            {
                return "*";
            }
            if (colType == "ParamItem")
            {
                return "WBC";
            }
            if (colType == "ParamItemName")
            {
                return ResourceManager.GetString("IDS_SIMULATE_WBC_COUNT");
            }
            if (colType == "ParamHint")
            {
                // The hint cycles by row index: row 0 gives empty text, row 1 gives "H@" and row 2
                // gives "L&".
                string[] preArray = { string.Empty, "H", "L" };
                string[] subArray = { "", "@", "&" };

                return string.Format("{0}{1}{2}{3}", string.Empty, preArray[rowIndex % 3], string.Empty, subArray[rowIndex % 3]);
            }
            if (colType == "ParamResult")
            {
                float data = 10000f;
                // Formatted with four decimals in the current culture, so the decimal separator
                // follows the machine's settings.
                return data.ToString("F4", CultureInfo.CurrentCulture);
            }
            if (colType == "ParamUnit")
            {
                return "10^12/L";
            }
            if (colType == "ParamRange")
            {
                // Builds the "lower1-lower2-upper-hintType" text that range cells expect. For row
                // 5, hintType is 1 and the values are 16, 306 and 806, giving
                // "16.0000-306.0000-806.0000-1" under a period-decimal culture.
                int hintType = rowIndex % 4;
                float lower1, lower2, upper;

                lower1 = 10 + rowIndex + 1;
                lower2 = 60 * hintType * 5 + rowIndex + 1;
                upper = 800 + rowIndex + 1;
                return string.Format("{0}-{1}-{2}-{3}", lower1.ToString("F4", CultureInfo.CurrentCulture), lower2.ToString("F4", CultureInfo.CurrentCulture), upper.ToString("F4", CultureInfo.CurrentCulture), hintType);//参考范围的写入
            }
            if (colType == "ChromaName")
            {
                return "SA1c";
            }

            if (colType == "ChromaTime")
            {
                return "999";
            }

            if (colType == "ChromaArea")
            {
                return "****";
            }

            if (colType == "ChromaPercent")
            {
                return "50";
            }
            if (colType == "DiagnosticHint")
            {
                return "嗜中性粒细胞减少";
            }

            if (colType == "ClinicalSignificance")
            {
                return "见于品种特征性（如澳大利亚牧羊犬、拉布拉多猎犬）、感染（如细小病毒、埃利希体）、药物治疗（如雌激素、苯基丁氮酮、苯巴比妥）、免疫介导性疾病、骨髓瘤（如白血病、淋巴瘤、组织细胞肉瘤）等见于品种特征性（如澳大利亚牧羊犬、拉布拉多猎犬）、感染（如细小病毒、埃利希体）、药物治疗（如雌激素、苯基丁氮酮、苯巴比妥）、免疫介导性疾病、骨髓瘤（如白血病、淋巴瘤、组织细胞肉瘤）等";
            }
            // Any column type without a sample gets empty text.
            return string.Empty;
        }

        /// <summary>
        /// 根据字体集合生成字体
        /// </summary>
        /// <param name="column">列</param>
        /// <param name="fontProperty">字体集合</param>
        /// <returns>字体</returns>
        private Font GetCellFont(TableColumn column, FontProperty fontProperty)
        {
            // An empty property set returns null, the same value FillRowData passes for cells
            // without data. Otherwise the column's font, or the table font when no column is
            // given, is copied into a LOGFONT, overridden by the properties, and turned into a new
            // Font.
            if (fontProperty.IsEmpty)
            {
                return null;
            }

            Font colFont = column == null ? textFont : column.GetTextFont(false);
            LOGFONT logFont = new LOGFONT(colFont);
            logFont.SetFontProperty(fontProperty);
            return logFont.CreateFont();
        }

        /// <summary>
        /// 根据字体集合生成文本样式
        /// </summary>
        /// <param name="cell">单元格</param>
        /// <param name="textProperty">文本样式</param>
        /// <returns>文本样式</returns>
        private TextStyle GetCellTextStyle(TableCell cell, TextProperty textProperty)
        {
            // Returns null for a missing cell or an empty property set. Otherwise the style is
            // seeded with the cell's current alignment, background and text colour, and the text
            // properties then override them.
            if (cell == null || textProperty.IsEmpty)
            {
                return null;
            }

            TextStyle textstyle = new TextStyle(cell.Alignment, cell.BackColor, cell.TextColor);
            textstyle.FillTextStyle(textProperty);
            return textstyle;
        }

        /// <summary>
        /// Sets hasSetData to true only once the rows reach the page capacity: with a capacity of
        /// 60, 59 rows give false and 60 give true. A capacity of zero makes any count, even zero,
        /// set true. A null row list always sets false.
        /// </summary>
        private void UpdataCurrentPageFillDataState()
        {
            //当前行集合为空设置FillData状态为false
            if (rowCollenction == null)
            {
                hasSetData = false;
                return;
            }

            int count = rowCollenction.Count;

            //当前行集合个数如果小于应填最大行数则hasSetData = false;
            if (count < MaxRowCountPerPage)
            {
                hasSetData = false;
            }
            else
            {
                hasSetData = true;
            }
        }

        #endregion

        /// <summary>
        /// Row height in millimetres, written only through the clamping RowHeight setter.
        /// </summary>
        private float rowHeight; //默认行高
        private int headerHeight;
        /// <summary>
        /// Starts empty and becomes null only in Dispose(bool). UpdatePrintRows and ClearSetData
        /// dispose its rows.
        /// </summary>
        private List<TableRow> rowCollenction = new List<TableRow>();
        /// <summary>
        /// Protected so derived tables can read and draw the columns. Dispose(bool) disposes the
        /// columns and sets the list to null.
        /// </summary>
        protected List<TableColumn> columnCollection = new List<TableColumn>();
        /// <summary>
        /// Owned by the table: created in the constructor, cloned by FillTableContent and disposed
        /// in Dispose(bool).
        /// </summary>
        private Font textFont;
        private Color textColor;
    }
}
