/*
 * Draws a parameter table whose rows fall into consecutive categories, each labelled by one tall
 * merged cell and bounded by coloured lines, and defines two small style holders for tables.
 * ParamTableEx keeps a static list of four categories whose row counts are reloaded from the
 * comma-separated ParamCategoryRows string at the start of every DrawRowContent call, so all
 * instances share those counts and labels. DrawRowContent places each row in a column group, fills
 * alternating backgrounds, draws the cells, then draws category lines and ordinary row lines; the
 * category helpers all walk the same running totals of row counts. Serialization goes through an
 * ObjectInnerVersion that is given a single "1.0" field factory the first time fields are
 * requested. TableStyle and TableGroupColumnStyle are plain property-grid objects with copy
 * constructors, and the latter forces non-positive counts and intervals up to 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using PrintPlatform.Common;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    ///     ParamTable扩展
    /// </summary>
    [Unique(false)]
    [TypeConverter(typeof(ParamTableExConverter))]
    public class ParamTableEx : TableBase, IInnerVersion
    {
        #region  内部数据
        /// <summary>
        /// Holds the registered serialization versions and the current and newest version strings;
        /// the three version properties below only forward to it, and it is filled on demand by
        /// InitHistoryVersions.
        /// </summary>
        private ObjectInnerVersion innerVersion = new ObjectInnerVersion();
        #endregion

        #region 属性
        /// <summary>
        /// 获取当前对象内部版本信息
        /// </summary>
        [Browsable(false)]
        public ObjectInnerVersion InnerVersionObj => innerVersion;

        /// <summary>
        /// 获取或设置当前对象内部版本
        /// </summary>
        [Browsable(false)]
        public string InnerCurrentVersion
        {
            get => innerVersion.InnerCurrentVersion;
            set => innerVersion.InnerCurrentVersion = value;
        }

        /// <summary>
        /// 获取当前对象最新版本
        /// </summary>
        [Browsable(false)]
        public string InnerNewestVersion => innerVersion.InnerNewestVersion;

        /// <summary>
        ///     印刷ID
        /// </summary>
        [Browsable(true)]
        [CustomDisplayName("IDS_PRINT_PRINTID")]
        [CustomDescription("IDS_PRINT_PRINTID")]
        [TypeConverter(typeof(PrintIDConverter))]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public new string PrintID
        {
            // PrintID, Name and GroupIndex are re-declared with `new` only to attach this class's
            // editor attributes; reads and writes still go straight to the base members.
            get => base.PrintID;
            set => base.PrintID = value;
        }

        /// <summary>
        ///     名称
        /// </summary>
        [Browsable(true)]
        [CustomDisplayName("IDS_PRINT_PRINTIDNAME")]
        [CustomDescription("IDS_PRINT_PRINTIDNAME")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public new string Name
        {
            get => base.Name;
            set => base.Name = value;
        }
        /// <summary>
        ///     分组索引
        /// </summary>
        [Browsable(true)]
        [CustomDescription("IDS_PROPERTY_GROUP_INDEX_COMMENT")]
        [DefaultValue(0)]
        [CustomDisplayName("IDS_PROPERTY_GROUP_INDEX")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public new int GroupIndex
        {
            get => base.GroupIndex;
            set => base.GroupIndex = value;
        }
        /// <summary>
        /// 风格样式
        /// </summary>
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDescription("IDS_PROPERTY_CUSTOM_STYLE_COMMENT")]
        [CustomDisplayName("IDS_PROPERTY_CUSTOM_STYLE")]
        [Browsable(true)]
        public CustomStyle CustomStyle { get; set; }
        /// <summary>
        ///     表格行线形样式
        /// </summary>
        [DefaultValue(PrintBorderStyle.None)]
        [CustomDescription("IDS_PROPERTY_ROW_BORDERSTYLE_COMMENT")]
        [CustomDisplayName("IDS_PROPERTY_ROW_BORDERSTYLE")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public PrintBorderStyle RowBorderStyle { get; set; }
        /// <summary>
        ///     表格线型颜色
        /// </summary>
        [DefaultValue(typeof(System.Drawing.Color), "Gray")]
        [CustomDescription("IDS_PROPERTY_ROW_BORDER_ODD_COLOR_COMMENT")]
        [CustomDisplayName("IDS_PROPERTY_ROW_BORDER_ODD_COLOR")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public System.Drawing.Color RowOddColor { get; set; }
        /// <summary>
        ///     表格线型颜色
        /// </summary>
        [DefaultValue(typeof(System.Drawing.Color), "DarkGray")]
        [CustomDescription("IDS_PROPERTY_ROW_BORDER_EVEN_COLOR_COMMENT")]
        [CustomDisplayName("IDS_PROPERTY_ROW_BORDER_EVEN_COLOR")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public System.Drawing.Color RowEvenColor { get; set; }
        /// <summary>
        /// 表格行背景颜色
        /// </summary>
        [DefaultValue(typeof(System.Drawing.Color), "White")]
        [CustomDescription("IDS_PROPERTY_ROW_BACKGROUND_ODD_COLOR")]
        [CustomDisplayName("IDS_PROPERTY_ROW_BACKGROUND_ODD_COLOR")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public System.Drawing.Color RowOddBgColor { get; set; }
        /// <summary>
        /// 表格行背景颜色
        /// </summary>
        [DefaultValue(typeof(System.Drawing.Color), "Gray")]
        [CustomDescription("IDS_PROPERTY_ROW_BACKGROUND_EVEN_COLOR")]
        [CustomDisplayName("IDS_PROPERTY_ROW_BACKGROUND_EVEN_COLOR")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public System.Drawing.Color RowEvenBgColor { get; set; }
        /// <summary>
        ///     表格是否绘制第一行边框
        /// </summary>
        [DefaultValue(false)]
        [CustomDescription("IDS_PROPERTY_HAS_DRAW_FIRST_ROW_BORDER")]
        [CustomDisplayName("IDS_PROPERTY_HAS_DRAW_FIRST_ROW_BORDER")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public bool HasDrawFirstRowBorder { get; set; }
        /// <summary>
        ///     表格是否绘制最后一行边框
        /// </summary>
        [DefaultValue(false)]
        [CustomDescription("IDS_PROPERTY_HAS_DRAW_LAST_ROW_BORDER")]
        [CustomDisplayName("IDS_PROPERTY_HAS_DRAW_LAST_ROW_BORDER")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public bool HasDrawLastRowBorder { get; set; }
        /// <summary>
        ///     表格边框线宽度
        /// </summary>
        [CustomDescription("IDS_PROPERTY_ROW_BORDER_LINE_WIDTH")]
        [CustomDisplayName("IDS_PROPERTY_ROW_BORDER_LINE_WIDTH")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public int RowBorderLineWidth { get; set; }

        /// <summary>
        /// Comma-separated row counts for the four categories in list order (WBC, RBC, PLT, RET as
        /// the enum names them); RefreshParamCategoryRows parses it before each draw, so a change
        /// here takes effect on the next paint.
        /// </summary>
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [DefaultValue(typeof(string), "11, 8, 7, 7")]
        [CustomDescription("IDS_PROPERTY_PARAM_CATEGORY_ROWS")]
        [CustomDisplayName("IDS_PROPERTY_PARAM_CATEGORY_ROWS")]
        [Browsable(true)]
        public string ParamCategoryRows { get; set; }

        #region Table区域
        /// <summary>
        ///     左上角x坐标
        /// </summary>
        [Browsable(true)]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDescription("IDS_PROPERTY_POSITION")]
        [CustomDisplayName("IDS_PROPERTY_POSITION")]
        public Point Location
        {
            // Reads come from the base rectangle field, while writes go through SetLocation (and
            // SetWidth/SetHeight below) rather than assigning the rectangle directly.
            get => rectangle.Location;
            set => SetLocation(value);
        }
        /// <summary>
        ///     矩形框宽度
        /// </summary>
        [Browsable(true)]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDescription("IDS_PROPERTY_RECTANGLE_WIDTH")]
        [CustomDisplayName("IDS_PROPERTY_RECTANGLE_WIDTH")]
        public int RectangleWidth
        {
            get => rectangle.Width;
            set => SetWidth(value);
        }
        /// <summary>
        ///     矩形框高度
        /// </summary>
        [Browsable(true)]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDescription("IDS_PROPERTY_RECTANGLE_HEIGHT")]
        [CustomDisplayName("IDS_PROPERTY_RECTANGLE_HEIGHT")]
        public int RectangleHeight
        {
            get => rectangle.Height;
            set => SetHeight(value);
        }
        /// <summary>
        ///     IDVM
        /// </summary>
        [Browsable(false)]
        public new string IdvmName
        {
            get => base.IdvmName;
            set => base.IdvmName = value;
        }
        /// <summary>
        ///     IDVM
        /// </summary>
        [Browsable(false)]
        public new string IDVM
        {
            get => base.IDVM;
            set => base.IDVM = value;
        }

        /// <summary>
        /// Re-declared with Browsable(false) so the property grid hides these base members; the
        /// values themselves still live in the base class.
        /// </summary>
        [Browsable(false)]
        public new bool HasSetPrintData
        {
            get => base.HasSetPrintData;
            set => base.HasSetPrintData = value;
        }
        [Browsable(false)]
        public new bool IsPrintBorderLine
        {
            get => base.IsPrintBorderLine;
            set => base.IsPrintBorderLine = value;
        }
        #endregion
        #endregion
        #region 构造函数
        /// <summary>
        ///     构造函数
        /// </summary>
        public ParamTableEx()
            : this(0, 0, 20, 20)
        {
            // The parameterless constructor chains to the sized one, which has already run Init,
            // so Init runs twice here; it only assigns fixed values, so the second call changes
            // nothing.
            Init();
        }

        /// <summary>
        ///     构造函数
        /// </summary>
        /// <param name="x">表格起始位置</param>
        /// <param name="y">表格起始位置</param>
        /// <param name="width">表格总宽度</param>
        /// <param name="height">表格总高度</param>
        public ParamTableEx(int x, int y, int width, int height)
            : base(x, y, width, height)
        {
            // Runs after the base constructor has set up the rectangle, then overrides PrintID and
            // sets the default category counts.
            Init();
        }
        #endregion
        #region 公共方法

        /// <summary>
        ///     返回支持的列类型
        /// </summary>
        /// <returns></returns>
        public override List<string> GetSupportColumnType()
        {
            // The list of allowed column types comes entirely from ColumnTypeHelper; this class
            // adds no types of its own.
            return ColumnTypeHelper.AllParamTableSupportColumn;
        }

        public override string GetColumnDisplayName(string columnType, bool isHeader = false)
        {
            // Because && binds tighter than ||, this returns empty for a null or empty type, and
            // for a header request whose column type is not flagged as showing a display name;
            // body cells always get the helper's display name.
            if (string.IsNullOrEmpty(columnType) || isHeader && !ColumnTypeHelper.GetParamTableColumnIsDisplayName(columnType))
            {
                return string.Empty;
            }

            return ColumnTypeHelper.GetParamTableColumnDisplayName(columnType);
        }

        public override List<SerialFieldInfo> CreateSerializeFields()
        {
            // The version table is filled lazily, so serialization works even if
            // InitHistoryVersions was never called; the check keeps the "1.0" factory from being
            // registered twice.
            if (!innerVersion.HasHistoryVersions) InitHistoryVersions();
            return innerVersion.CreateSerializeFields();
        }

        public override List<SerialFieldInfo> CreateSerializeFields(string objVersion)
        {
            // Same lazy registration as the overload above; the version string then chooses which
            // registered field factory builds the list.
            if (!innerVersion.HasHistoryVersions) InitHistoryVersions();
            return innerVersion.CreateSerializeFields(objVersion);
        }

        /// <summary>
        ///     复制一份
        /// </summary>
        /// <returns></returns>
        public override DrawObject Clone(bool isSameUniqueID)
        {
            // The new table is built at the same position and size, so its constructor runs Init;
            // FillTableContent then copies the base table content, and the assignments after it
            // copy this class's row and header styling plus ParamCategoryRows.
            var rect = Rectangle;
            var drawObj = new ParamTableEx(rect.X, Rectangle.Y, Rectangle.Width, Rectangle.Height);

            FillTableContent(drawObj, isSameUniqueID);

            drawObj.RowBorderStyle = RowBorderStyle;
            drawObj.RowOddColor = RowOddColor;
            drawObj.RowEvenColor = RowEvenColor;
            drawObj.RowOddBgColor = RowOddBgColor;
            drawObj.RowEvenBgColor = RowEvenBgColor;
            drawObj.HasDrawFirstRowBorder = HasDrawFirstRowBorder;
            drawObj.HasDrawLastRowBorder = HasDrawLastRowBorder;
            drawObj.RowBorderLineWidth = RowBorderLineWidth;
            drawObj.HeaderBgColor = HeaderBgColor;
            drawObj.HeaderTextColor = HeaderTextColor;
            drawObj.HeaderLogo = HeaderLogo;
            drawObj.RectHeaderLogo = RectHeaderLogo;
            drawObj.ParamCategoryRows = ParamCategoryRows;

            return drawObj;
        }

        /// <summary>
        ///     给另一个对象赋值自己的属性,不包括位置,创建对象时赋值位置,其余属性赋值在此做
        /// </summary>
        /// <param name="dro"></param>
        public override void CopyAttribute(DrawObject dro)
        {
            // Base attributes are copied first; the row and header styling is applied only when
            // the target is itself a ParamTableEx, so other DrawObject types silently receive just
            // the base part.
            base.CopyAttribute(dro);

            if (dro is ParamTableEx drawObj)
            {
                drawObj.RowBorderStyle = RowBorderStyle;
                drawObj.RowOddColor = RowOddColor;
                drawObj.RowEvenColor = RowEvenColor;
                drawObj.RowOddBgColor = RowOddBgColor;
                drawObj.RowEvenBgColor = RowEvenBgColor;
                drawObj.HasDrawFirstRowBorder = HasDrawFirstRowBorder;
                drawObj.HasDrawLastRowBorder = HasDrawLastRowBorder;
                drawObj.RowBorderLineWidth = RowBorderLineWidth;
                drawObj.HeaderBgColor = HeaderBgColor;
                drawObj.HeaderTextColor = HeaderTextColor;
                drawObj.HeaderLogo = HeaderLogo;
                drawObj.RectHeaderLogo = RectHeaderLogo;
            }
        }
        #endregion
        #region 私有方法

        /// <summary>
        /// One row category: how many table rows it spans, the label shown in its merged cell, the
        /// colour of its boundary lines and the background of the label cell; the default line
        /// colour is red and the default background transparent.
        /// </summary>
        class ParamCategoryInfo
        {
            public ParamCategoryInfo()
            {

            }

            public ParamCategoryInfo(ParamCategoryType type, int paramCount, String content)
            {
                Type = type;
                ParamCount = paramCount;
                Content = content;
            }

            public ParamCategoryInfo(ParamCategoryType type, int paramCount, String content, Color colorLine, Color colorBg)
            {
                Type = type;
                ParamCount = paramCount;
                Content = content;
                ColorLine = colorLine;
                ColorBg = colorBg;
            }
            public ParamCategoryType Type { get; set; }
            public int ParamCount { get; set; }
            public string Content { get; set; } = string.Empty;
            public Color ColorLine { get; set; } = Color.Red;
            public Color ColorBg { get; set; } = Color.Transparent;
        }

        /// <summary>
        /// Order in this enum matches the order of ParamCategoryLst; only ParamCategory_RET is
        /// checked by name, to pick its line style and to force its bottom line.
        /// </summary>
        enum ParamCategoryType
        {
            ParamCategory_WBC,
            ParamCategory_RBC,
            ParamCategory_PLT,
            ParamCategory_RET,
        }
        /// <summary>
        /// Static, so every ParamTableEx reads and mutates the same four entries; counts changed by
        /// RefreshParamCategoryRows and labels changed by FillCategoryNames are seen by all
        /// instances. The labels are read from resources once, when the class is first used.
        /// </summary>
        static List<ParamCategoryInfo> ParamCategoryLst = new List<ParamCategoryInfo>
        {
            new ParamCategoryInfo(ParamCategoryType.ParamCategory_WBC, 11, ResourceManager.GetString("IDS_PARAM_CATEGORY_WBC")),
            new ParamCategoryInfo(ParamCategoryType.ParamCategory_RBC, 8, ResourceManager.GetString("IDS_PARAM_CATEGORY_RBC")),
            new ParamCategoryInfo(ParamCategoryType.ParamCategory_PLT, 7, ResourceManager.GetString("IDS_PARAM_CATEGORY_PLT")),
            new ParamCategoryInfo(ParamCategoryType.ParamCategory_RET, 7, ResourceManager.GetString("IDS_PARAM_CATEGORY_RET"), Color.Orange, Color.Orange),
        };

        /// <summary>
        /// Maps the i-th comma-separated number onto the i-th category. Convert.ToInt32 accepts the
        /// surrounding spaces in "11, 8, 7, 7" but throws FormatException on non-numeric text or an
        /// empty entry. A value outside 0..34 is ignored and the category keeps whatever count it
        /// already had, which may come from an earlier draw. Fewer than four numbers leave the
        /// remaining categories unchanged; extra numbers are ignored.
        /// </summary>
        private void RefreshParamCategoryRows()
        {
            List<string> ParamCategoryRowConfigLst = ParamCategoryRows.Split(',').ToList();
            int index = 0;
            foreach (var info in ParamCategoryLst)
            {
                if (index > ParamCategoryRowConfigLst.Count - 1)
                {
                    break;
                }
                var count = Convert.ToInt32(ParamCategoryRowConfigLst[index++]);
                if (0 <= count && count < 35)
                {
                    info.ParamCount = count;
                }
            }
        }

        /// <summary>
        /// Returns the category whose first row is rowIndex, or null. Running totals start at 0
        /// when bFull is set and at 1 otherwise, and categories with a count of 0 are skipped. With
        /// 11, 8, 7, 7 and bFull true, rows 0, 11, 19 and 26 start WBC, RBC, PLT and RET; with
        /// bFull false those starts shift to 1, 12, 20 and 27.
        /// </summary>
        private ParamCategoryInfo GetCatetoryInfo(int rowIndex, bool bFull = false)
        {
            ParamCategoryInfo info = null;
            int totalCount = bFull ? 0 : 1;
            foreach (ParamCategoryInfo temp in ParamCategoryLst)
            {
                if (temp.ParamCount == 0)
                {
                    continue;
                }
                if (rowIndex == totalCount)
                {
                    info = temp;
                    break;
                }
                totalCount += temp.ParamCount;
            }
            return info;
        }
        /// <summary>
        /// True when rowIndex equals a running total of category counts, that is, the row just past
        /// the end of a category. With 11, 8, 7, 7 and bFull true this matches 11, 19, 26 and 33.
        /// Zero-count categories are not skipped here, so they only repeat the previous total.
        /// </summary>
        private bool IsCategoryBoderRow(int rowIndex, bool bFull = false)
        {
            int totalCount = bFull ? 0 : 1;
            foreach (ParamCategoryInfo temp in ParamCategoryLst)
            {
                totalCount += temp.ParamCount;
                if (rowIndex == totalCount)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the categories together cover at least rowCount rows; with the default counts
        /// the sum is 33, so a table of 33 or fewer rows counts as full and category numbering
        /// starts at row 0.
        /// </summary>
        private bool IsCategoryFull(int rowCount)
        {
            int totalCount = 0;
            foreach (ParamCategoryInfo temp in ParamCategoryLst)
            {
                totalCount += temp.ParamCount;
            }
            return totalCount >= rowCount;
        }

        /// <summary>
        /// Overwrites the shared category labels in list order; extra names are ignored, missing
        /// names leave later labels as they were, and the method always reports success.
        /// </summary>
        public override bool FillCategoryNames(List<string> categoryNames)
        {
            var index = 0;
            foreach (ParamCategoryInfo temp in ParamCategoryLst)
            {
                if (index >= categoryNames.Count)
                {
                    break;
                }
                temp.Content = categoryNames[index++];
            }
            return true;
        }

        protected override void DrawRowContent(Graphics g, Rectangle rect, int groupCount, int headerHeight,
            int rowHeight,
            int perGroupColWidth, int totalFillWeight, int halfInterval, List<TableRow> rows, bool isPrinting)
        {
            // Nothing is drawn without columns, without a positive rows-per-column value, without
            // groups or with a zero total fill weight; the last check also guards the width
            // divisions below.
            if (CurrentColumns.Count <= 0 || RowCountPerColmun <= 0)
            {
                return;
            }

            if (groupCount <= 0 || totalFillWeight <= 0)
            {
                return;
            }

            // Each column group needs its own start X; if the helper returns a different number of
            // positions, the row-to-group mapping below cannot be trusted, so drawing stops.
            var allColStartX = ComputeGroupColumnStartX(rect, groupCount);
            if (allColStartX.Count != groupCount)
            {
                return;
            }

            // Counts are reloaded on every draw, so the category helpers below all see the current
            // ParamCategoryRows value.
            RefreshParamCategoryRows();

            var newRect = rect;
            var headerBottom = newRect.Y + headerHeight;

            var rowCount = rows.Count;
            var rowCountPerGroup = RowCountPerColmun;
            var topToBottom = IsTopToBottomDraw();

            // 计算范围列文本的最大宽度
            float maxTextStringLen = 0;
            // Finds the widest upper/lower range text across all ParamRange cells; each cell later
            // receives this one width, which lets their range columns line up.
            for (int i = 0; i < rowCount; i++)
            {
                foreach (var cell in rows[i].Cells)
                {
                    if (cell.RelatedCol.ColumnType.Equals("ParamRange"))
                    {
                        var len = cell.CalcMaxUpLowStringLen(g);
                        if (len > maxTextStringLen)
                        {
                            maxTextStringLen = len;
                        }
                    }
                }
            }

            int index = 0;
            // Position of the first ParamCategory column, or 0 if there is none; it supplies the
            // label font and one of the two fill weights that narrow the row background and row
            // lines.
            for (int col = 0; col < columnCollection.Count; col++)
            {
                if (columnCollection[col].ColumnType == "ParamCategory")
                {
                    index = col;
                    break;
                }
            }
            // Computed once from the total row count, so every row uses the same starting offset
            // (0 or 1) for the category lookups.
            bool bFull = IsCategoryFull(rowCount);
            for (int i = 0; i < rowCount; i++)
            {
                // Top-to-bottom fills one group before the next: with 20 rows per group, i = 25
                // goes to group 1, row 5. Otherwise rows alternate across groups: with 2 groups, i
                // = 5 goes to group 1, row 2. Once a row maps past the last group, the method
                // returns and the remaining rows are not drawn.
                var colGroup = topToBottom ? i / rowCountPerGroup : i % groupCount;
                var rowIndex = topToBottom ? i % rowCountPerGroup : i / groupCount;
                if (colGroup >= groupCount)
                {
                    return;
                }
                var startX = allColStartX[colGroup];
                // Groups after the first are shifted right by half the gap between groups.
                if (colGroup > 0)
                {
                    startX += halfInterval;
                }
                var startY = headerBottom + rowIndex * rowHeight;

                var rowRect = new Rectangle(new Point(startX, startY), new Size(perGroupColWidth, rowHeight));

                //绘制每行背景
                bool needDrawBg = true;
                // The first row of each group gets no background unless HasDrawFirstRowBorder is
                // set; a within-group row index equal to the total row count minus one is treated
                // the same way unless HasDrawLastRowBorder is set.
                if (!HasDrawFirstRowBorder && rowIndex == 0)
                {
                    needDrawBg = false;
                }
                if (!HasDrawLastRowBorder && rowIndex == (rowCount - 1))
                {
                    needDrawBg = false;
                }
                // Even with first-row borders enabled, the background is skipped when rows[0] has
                // cells and every one of them has null text.
                if (rowIndex == 0 && HasDrawFirstRowBorder && rows[rowIndex].Cells.Count > 0)
                {
                    if (rows[rowIndex].Cells.All(t => t.Text == null))
                    {
                        needDrawBg = false;
                    }
                }
                if (needDrawBg)
                {
                    // Row index 1, 3, 5... (the second, fourth, sixth row counting from one) get
                    // RowEvenBgColor and the others RowOddBgColor.
                    using (var brush = new SolidBrush(rowIndex % 2 == 1 ? RowEvenBgColor : RowOddBgColor))
                    {
                        var tmpRowRect = rowRect;
                        // The background starts to the right of the category column and column 1,
                        // using their combined fill weights, so the merged label cell is not
                        // painted over; moving it up one pixel covers the gap above the row.
                        if (columnCollection.Exists(c => c.ColumnType == "ParamCategory"))
                        {
                            int x = (columnCollection[index].FillWeight + columnCollection[1].FillWeight) * perGroupColWidth / totalFillWeight;
                            tmpRowRect.X += x;
                            tmpRowRect.Width -= x;
                        }
                        tmpRowRect.Y -= 1;
                        g.FillRectangle(brush, tmpRowRect);
                    }
                }

                ParamCategoryInfo currentCategory = null;
                foreach (var cell in rows[i].Cells)
                {
                    // Integer division: a fill weight of 2 with a group width of 300 and a total
                    // weight of 10 gives 60 pixels, and any remainder is lost at each column.
                    var drawWidth = cell.RelatedCol.FillWeight * perGroupColWidth / totalFillWeight;

                    cell.CustomStyle = CustomStyle;
                    cell.SetDrawRetangle(new Rectangle(new Point(startX, startY), new Size(drawWidth, rowHeight)));
                    cell.SetMaxTextStringLen(maxTextStringLen);
                    cell.SetUsePix(isPrinting);
                    if (cell.RelatedCol.ColumnType == "ParamCategory")
                    {
                        // The lookup uses the overall row number i, not the within-group index.
                        // Only the first row of a category gets its label, in a cell stretched to
                        // rowHeight times the category's row count (20 × 11 = 220 for the default
                        // first category); the category cells of the other rows have their text
                        // cleared so they do not draw over the tall cell.
                        currentCategory = GetCatetoryInfo(i, bFull);
                        if (currentCategory == null)
                        {
                            cell.Text = null;
                        }
                        else
                        {
                            cell.Alignment = Alignment.Mid;
                            var tempStyle = new TextStyle(cell.Alignment, currentCategory.ColorBg, cell.TextColor);
                            cell.SetData(currentCategory.Content, tempStyle, columnCollection[index].ContextTextFont);
                            cell.SetDrawRetangle(new Rectangle(
                                new Point(startX, startY), new Size(drawWidth, rowHeight * currentCategory.ParamCount)));
                        }
                    }
                    cell.Draw(g);
                    startX += drawWidth;
                }

                // currentCategory is set only on a row that starts a category, so the coloured
                // lines below are drawn once per category.
                if (currentCategory != null)
                {
                    //绘制row的上下边界线
                    using (var columnPen = new Pen(currentCategory.ColorLine))
                    {
                        // The top line sits two pixels plus the row line width above the row and
                        // uses Simple for the RET category and SingleLine for the others; the pen
                        // has the default width of 1.
                        DrawRowBorderLine(g, columnPen, currentCategory.Type == ParamCategoryType.ParamCategory_RET ? PrintBorderStyle.Simple : PrintBorderStyle.SingleLine, PrintBorderStyle.Top, new Point(rowRect.Left, rowRect.Top - RowBorderLineWidth - 2), new Point(rowRect.Right, rowRect.Top - RowBorderLineWidth - 2), isPrinting);
                        // The bottom line is drawn under the last row of the category; for every
                        // category except RET it is drawn only while the category ends before the
                        // final rows (i + count < rowCount − 1).
                        if (currentCategory.Type == ParamCategoryType.ParamCategory_RET || i + currentCategory.ParamCount < rowCount - 1)
                        {
                            DrawRowBorderLine(g, columnPen, PrintBorderStyle.Bottom, PrintBorderStyle.Bottom, new Point(rowRect.Left, rowRect.Top + rowHeight * currentCategory.ParamCount - 2), new Point(rowRect.Right, rowRect.Top + rowHeight * currentCategory.ParamCount - 2), isPrinting);
                        }
                    }
                }
                if (needDrawBg)
                {
                    // Ordinary row lines start at the same X as the background, after the category
                    // column and column 1.
                    if (columnCollection.Exists(c => c.ColumnType == "ParamCategory"))
                    {
                        int tmpIndex = 1;
                        int x = (columnCollection[index].FillWeight + columnCollection[tmpIndex].FillWeight) * perGroupColWidth / totalFillWeight;
                        rowRect.X += x;
                        rowRect.Width -= x;
                    }
                    // Line colour alternates opposite to the background choice: even row indexes
                    // use RowEvenColor and odd ones RowOddColor, with RowBorderLineWidth as the
                    // pen width.
                    using (Pen columnPen = new Pen(rowIndex % 2 == 0 ? RowEvenColor : RowOddColor, RowBorderLineWidth))
                    {
                        // When the next row lies just past the end of a category, this row gets no
                        // ordinary top and bottom lines, leaving that edge to the category's own
                        // coloured line.
                        if (!IsCategoryBoderRow(i + 1, bFull))
                        {
                            //绘制row的上下边界线
                            DrawRowBorderLine(g, columnPen, RowBorderStyle, PrintBorderStyle.Top,
                                new Point(rowRect.Left, rowRect.Top - RowBorderLineWidth - 1),
                                new Point(rowRect.Right, rowRect.Top - RowBorderLineWidth - 1), isPrinting);

                            DrawRowBorderLine(g, columnPen, RowBorderStyle, PrintBorderStyle.Bottom,
                                new Point(rowRect.Left, rowRect.Bottom - RowBorderLineWidth - 1),
                                new Point(rowRect.Right, rowRect.Bottom - RowBorderLineWidth - 1), isPrinting);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the fixed print ID and the default category row counts; constructors call it, and
        /// Clone relies on the constructor for these values before copying ParamCategoryRows.
        /// </summary>
        protected void Init()
        {
            PrintID = ("PRINTID_TABLE_BLOOD_COMMON_PARAM");
            ParamCategoryRows = "11, 8, 7, 7";
        }

        #region 版本管理
        /// <summary>
        /// Registers the only version, "1.0", with its field factory and marks it as both current
        /// and newest.
        /// </summary>
        public void InitHistoryVersions()
        {
            innerVersion.AddHistoryVersions("1.0", CreateSerializeFieldsVersion_10);

            innerVersion.InnerCurrentVersion = "1.0";
            innerVersion.InnerNewestVersion = "1.0";
        }

        /// <summary>
        /// Field order is the version marker first, then all base-class fields, then this class's
        /// properties. Each entry passes name, type, current value and a second value: GroupIndex
        /// passes its current value twice, and ParamCategoryRows passes the same "11, 8, 7, 7" that
        /// Init assigns.
        /// </summary>
        private List<SerialFieldInfo> CreateSerializeFieldsVersion_10()
        {
            var fields = new List<SerialFieldInfo>();
            fields.Add(innerVersion.GetVersionSerializeField());
            fields.AddRange(base.CreateSerializeFields());

            fields.Add(new SerialFieldInfo(nameof(GroupIndex), typeof(int), GroupIndex, GroupIndex));
            fields.Add(new SerialFieldInfo(nameof(CustomStyle), typeof(CustomStyle), CustomStyle, CustomStyle.CustomStyle_VetHospital));
            fields.Add(new SerialFieldInfo(nameof(RowBorderStyle), typeof(PrintBorderStyle), RowBorderStyle, PrintBorderStyle.None));
            fields.Add(new SerialFieldInfo(nameof(HeaderBgColor), typeof(Color), HeaderBgColor, Color.White));
            fields.Add(new SerialFieldInfo(nameof(HeaderTextColor), typeof(Color), HeaderTextColor, Color.Black));
            fields.Add(new SerialFieldInfo(nameof(RowOddColor), typeof(Color), RowOddColor, Color.Gray));
            fields.Add(new SerialFieldInfo(nameof(RowEvenColor), typeof(Color), RowEvenColor, Color.DarkGray));
            fields.Add(new SerialFieldInfo(nameof(RowOddBgColor), typeof(Color), RowOddBgColor, Color.Transparent));
            fields.Add(new SerialFieldInfo(nameof(RowEvenBgColor), typeof(Color), RowEvenBgColor, Color.Transparent));
            fields.Add(new SerialFieldInfo(nameof(ParamCategoryRows), typeof(string), ParamCategoryRows, "11, 8, 7, 7"));
            fields.Add(new SerialFieldInfo(nameof(HasDrawFirstRowBorder), typeof(bool), HasDrawFirstRowBorder, false));
            fields.Add(new SerialFieldInfo(nameof(HasDrawLastRowBorder), typeof(bool), HasDrawLastRowBorder, false));
            fields.Add(new SerialFieldInfo(nameof(RowBorderLineWidth), typeof(int), RowBorderLineWidth, 0));
            fields.Add(new SerialFieldInfo(nameof(HeaderLogo), typeof(HeaderLogoType), HeaderLogo, HeaderLogoType.HeaderLogo_None));
            fields.Add(new SerialFieldInfo(nameof(RectHeaderLogo), typeof(Rectangle), RectHeaderLogo, new Rectangle(0, 0, 0, 0)));

            return fields;
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// Border style and header-bottom-border flag for a table, shown in the property grid through
    /// TableStyleConverter.
    /// </summary>
    [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
    [TypeConverter(typeof(TableStyleConverter))]
    [CustomDisplayName("IDS_PROPERTY_TABLE_STYLE")]
    [CustomDescription("IDS_PROPERTY_TABLE_STYLE_COMMENT")]
    public class TableStyle
    {
        [CustomDisplayName("IDS_PROPERTY_TABLE_BORDER_STYLE")]
        [CustomDescription("IDS_PROPERTY_TABLE_BORDER_STYLE_COMMENT")]
        public PrintBorderStyle BorderStyle { get; set; }

        [CustomDisplayName("IDS_PROPERTY_PRINT_HEAD_BOTTOM_BORDER")]
        [CustomDescription("IDS_PROPERTY_PRINT_HEAD_BOTTOM_BORDER_COMMENT")]
        [TypeConverter(typeof(BoolValueConverter))]
        public bool PrintHeaderBottomBorder { get; set; }

        public TableStyle()
        {
        }

        /// <summary>
        /// Copies both values from src; a null src throws NullReferenceException.
        /// </summary>
        public TableStyle(TableStyle src)
        {
            BorderStyle = src.BorderStyle;
            PrintHeaderBottomBorder = src.PrintHeaderBottomBorder;
        }
    }

    [CustomCategory("IDS_PRINT_PROPERTY_ADVANCE")]
    [TypeConverter(typeof(GroupColumnConverter))]
    [CustomDisplayName("IDS_PROPERTY_TABLE_GROUP")]
    [CustomDescription("IDS_PROPERTY_TABLE_GROUP_COMMENT")]
    public class TableGroupColumnStyle
    {
        /// <summary>
        /// Non-positive counts and intervals fall back to these values in both getters and setters.
        /// </summary>
        private const int DefaultCountValue = 1;
        private const int DefaultInterval = 1;

        private int count = DefaultCountValue;
        private int interval = DefaultInterval;

        public TableGroupColumnStyle()
        {
            PrintGroupColumnLine = false;
            Direction = TableGroupColumnFillDirection.TopToBottom;
        }

        /// <summary>
        /// Reads the raw count field of src, but assigning through the Count and Interval setters
        /// still turns non-positive values into 1.
        /// </summary>
        public TableGroupColumnStyle(TableGroupColumnStyle src)
        {
            Count = src.count;
            Interval = src.Interval;
            PrintGroupColumnLine = src.PrintGroupColumnLine;
            Direction = src.Direction;
        }

        [CustomDisplayName("IDS_PROPERTY_GROUP_COLUMN_COUNT")]
        [CustomDescription("IDS_PROPERTY_GROUP_COLUMN_COUNT_COMMENT")]
        public int Count
        {
            // Checked on read as well as on write, so a value of 0 or less is never returned:
            // setting Count to −3 stores 1, and so does setting it to 0.
            get => count > 0 ? count : DefaultCountValue;
            set => count = value <= 0 ? DefaultCountValue : value;
        }

        [CustomDisplayName("IDS_PROPERTY_GROUP_COLUMN_INTERVAL")]
        [CustomDescription("IDS_PROPERTY_GROUP_COLUMN_INTERVAL_COMMENT")]
        public int Interval
        {
            // Same rule as Count: an interval of 0 or less is stored and reported as 1.
            get => interval > 0 ? interval : DefaultInterval;
            set => interval = value <= 0 ? DefaultInterval : value;
        }

        [CustomDisplayName("IDS_PROPERTY_GROUP_COLUMN_PRINTLINE")]
        [CustomDescription("IDS_PROPERTY_GROUP_COLUMN_PRINTLINE_COMMENT")]
        [TypeConverter(typeof(BoolValueConverter))]
        public bool PrintGroupColumnLine { get; set; }

        [CustomDisplayName("IDS_PROPERTY_GROUP_COLUMN_DIRECTION")]
        [CustomDescription("IDS_PROPERTY_GROUP_COLUMN_DIRECTION_COMMENT")]
        [TypeConverter(typeof(GroupColumnFillDirectionConverter))]
        public TableGroupColumnFillDirection Direction { get; set; }
    }
}
