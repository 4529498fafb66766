/*
 * Describes one table column: its type key, header style, width weight, text alignment, trimming,
 * padding, display style and optional font. TableCell reads these settings when a cell is built
 * and each time it draws, and it gets its colors from the owning table through GetBackColor and
 * GetTextColor. GetTextFont resolves the font from the column font, then the table font, then a
 * built-in default, always returning a clone the caller owns. CreateSerializeFields lists all
 * settings for the custom serializer, with HeaderStyle serialized as nested fields, and Dispose
 * releases the HeaderStyle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Collections.Generic;

using PrintPlatform.Common;
namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 表格单元基础类
    /// </summary>
    public class TableColumn : IDisposable, ICustomSerialize
    {
        /// <summary>
        /// 文本折线图间默认间隔
        /// </summary>
        private const int defaultGapTextAndGraph = 15;

        /// <summary>
        /// 默认字体
        /// </summary>
        private readonly Font defaultFont = new Font("Times New Roman", 9F, FontStyle.Regular, GraphicsUnit.Point);

        /// <summary>
        /// 含有此单元格的整个表格对象
        /// </summary>
        private TableBase table;

        /// <summary>
        /// 单元字体，若使用表格默认字体，则为null；否则在TextFont变量中
        /// </summary>
        private Font textFont;

        /// <summary>
        /// 列类型
        /// </summary>
        [Browsable(false)]
        public string ColumnType
        {
            // TableCell compares this string to ParamRange, ParamCategory, ClinicalSignificance
            // and DiagnosticHint to choose how content is drawn. Without a table, it is also the
            // display name.
            get;
            set;
        }

        /// <summary>
        /// 表头样式
        /// </summary>
        public HeaderStyle HeaderStyle
        {
            get;
            set;
        }

        /// <summary>
        /// 列宽度加权值
        /// </summary>
        [CustomDescription("IDS_PROPERTY_FILLWEIGHT_COMMENT")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDisplayName("IDS_PROPERTY_FILLWEIGHT")]
        public int FillWeight
        {
            get;
            set;
        }

        /// <summary>
        /// 单元格内容文本水平对齐位置
        /// </summary>
        [CustomDisplayName("IDS_PROPERTY_ALIGNMENT")]
        [CustomDescription("IDS_PROPERTY_ALIGNMENT")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public Alignment Alignment
        {
            // Horizontal alignment for content cells only; header cells take HeaderStyle.Align.
            get;
            set;
        }

        /// <summary>
        /// 单元格内容文本垂直对齐位置
        /// </summary>
        [CustomDisplayName("IDS_PROPERTY_LINE_ALIGNMENT")]
        [CustomDescription("IDS_PROPERTY_LINE_ALIGNMENT")]
        [TypeConverter(typeof(TrimmingConverter))]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public StringAlignment LineAlignment
        {
            // Vertical alignment of content cell text; header cells use HeaderStyle.LineAlign
            // instead.
            get;
            set;
        }

        /// <summary>
        /// 单元格内容省略方式
        /// </summary>
        [CustomDisplayName("IDS_PROPERTY_STRING_TRIMMING")]
        [CustomDescription("IDS_PROPERTY_STRING_TRIMMING")]
        [TypeConverter(typeof(TrimmingConverter))]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public StringTrimming StringTrimming
        {
            // Trimming of content cell text; header cells use HeaderStyle.StringTrimming instead.
            get;
            set;
        }

        /// <summary>
        /// 是否打印时等宽垂直对齐
        /// </summary>
        [CustomDisplayName("IDS_PROPERTY_CHAR_ALIGN")]
        [CustomDescription("IDS_PROPERTY_CHAR_ALIGN")]
        [TypeConverter(typeof(BoolValueConverter))]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public bool IsCharAlignment
        {
            // When true, content cells draw each character centered in an equal-width slot instead
            // of drawing one string.
            get;
            set;
        }

        /// <summary>
        /// 边距
        /// </summary>
        [CustomDisplayName("IDS_PROPERTY_PADDING")]
        [CustomDescription("IDS_PROPERTY_PADDING_COMMENT")]
        [TypeConverter(typeof(PaddingConverter))]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public Padding Padding
        {
            // Content-cell padding in millimetres; TableCell converts it to device pixels with the
            // Graphics DPI.
            get;
            set;
        }

        /// <summary>
        /// 单元格显示方式
        /// </summary>
        [CustomDisplayName("IDS_PROPERTY_DISPLAY_STYLE")]
        [CustomDescription("IDS_PROPERTY_DISPLAY_STYLE_COMMON")]
        [TypeConverter(typeof(ColumnDisplayStyleConverter))]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public ColumnDisplayStyle ColumnDisplayStyle
        {
            // Matters only for ParamRange columns, where TableCell maps it to a reference-range
            // draw type.
            get;
            set;
        }

        /// <summary>
        /// 文本折线图间的间隔
        /// </summary>
        [CustomDisplayName("IDS_PROPERTY_TEXT_GRAPH_GAP")]
        [CustomDescription("IDS_PROPERTY_TEXT_GRAPH_GAP")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public int GapTextAndGraph
        {
            // Defaults to defaultGapTextAndGraph (15) and is serialized against that same default.
            get;
            set;
        }

        /// <summary>
        /// 文本字体
        /// </summary>
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDescription("IDS_PROPERTY_FONT")]
        [CustomDisplayName("IDS_PROPERTY_FONT")]
        public Font ContextTextFont
        {
            // Null means content cells fall back to the table font, or to defaultFont if the table
            // has none. GetTextFont hands out clones, so this font stays with the column.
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
        /// 表头文本
        /// </summary>
        [Browsable(false)]
        public string HeaderText
        {
            get;
            set;
        }

        /// <summary>
        /// 显示的列名称，如Name， Value等
        /// </summary>
        [Browsable(false)]
        public string DisplayName
        {
            get 
            {
                // Without a table the raw ColumnType is shown; otherwise the table resolves the
                // name, with false as its second argument.
                if (table == null)
                {
                    return ColumnType;
                }
                else
                {
                    return table.GetColumnDisplayName(ColumnType, false);
                }
            }
        }

        /// <summary>
        /// TableColumn构造函数
        /// </summary>
        /// <param name="table">TableColumn所属Table</param>
        /// <param name="columnType">table属性</param>
        public TableColumn(TableBase table, string columnType)
        {
            // The table may be null here, but TableCell construction then fails, because
            // GetBackColor and GetTextColor read through it.
            this.table = table;
            this.ColumnType = columnType;
            this.FillWeight = 10;
            this.Alignment = Alignment.Left;
            this.LineAlignment = StringAlignment.Center;
            this.StringTrimming = StringTrimming.EllipsisCharacter;
            this.IsCharAlignment = false;
            // Every column gets its own HeaderStyle and therefore its own header font.
            this.HeaderStyle = new HeaderStyle();
            this.HeaderText = string.Empty;
            this.Padding = System.Windows.Forms.Padding.Empty;
            this.ColumnDisplayStyle = ColumnDisplayStyle.Text;
            this.GapTextAndGraph = defaultGapTextAndGraph;
        }

        public TableColumn(TableColumn src)
        {
            // The copy keeps the same owning table. HeaderStyle and ContextTextFont are copied so each
            // column holds its own font objects; a null font stays null and keeps the table fallback.
            this.table = src.table;
            this.ColumnType = src.ColumnType;
            this.FillWeight = src.FillWeight;
            this.Alignment = src.Alignment;
            this.LineAlignment = src.LineAlignment;
            this.StringTrimming = src.StringTrimming;
            this.IsCharAlignment = src.IsCharAlignment;
            this.HeaderStyle = new HeaderStyle(src.HeaderStyle);
            this.HeaderText = src.HeaderText;
            this.Padding = src.Padding;
            this.ColumnDisplayStyle = src.ColumnDisplayStyle;
            this.GapTextAndGraph = src.GapTextAndGraph;
            this.ContextTextFont = src.ContextTextFont == null ? null : (Font)src.ContextTextFont.Clone();
        }

        /// <summary>
        /// The column converts to text as its display name.
        /// </summary>
        public override string ToString()
        {
            return this.DisplayName;
        }

        #region ICustomSerialize 成员

        /// <summary>
        ///  ICustomSerialize接口自定义序列化定义-----TableColumn类序列化
        /// </summary>
        /// <returns>返回类的变量的信息</returns>
        public List<SerialFieldInfo> CreateSerializeFields()
        {
            // Twelve fields, each with a name, type, value and default; ContextTextFont goes last.
            List<SerialFieldInfo> fields = new List<SerialFieldInfo>();
            SerialFieldInfo f1 = new SerialFieldInfo("ColumnType",
                typeof(string),
                this.ColumnType,
                string.Empty,
                null,
                null);
            fields.Add(f1);

            SerialFieldInfo f2 = new SerialFieldInfo("HeaderText",
                typeof(string),
                this.HeaderText,
                string.Empty,
                null,
                null);
            fields.Add(f2);

            SerialFieldInfo f3 = new SerialFieldInfo("FillWeight",
                typeof(int),
                this.FillWeight,
                0,
                null,
                null);
            fields.Add(f3);

            // HeaderStyle is passed with a freshly built HeaderStyle as its default and its own
            // field list as the sixth argument, which makes it a nested entry.
            SerialFieldInfo f4 = new SerialFieldInfo("HeaderStyle",
                typeof(HeaderStyle),
                this.HeaderStyle,
                new HeaderStyle(),
                null,
               this.HeaderStyle.CreateSerializeFields());
            fields.Add(f4);

            SerialFieldInfo f5 = new SerialFieldInfo("IsCharAlignment",
                typeof(bool),
                this.IsCharAlignment,
                false,
                null,
                null);
            fields.Add(f5);

            SerialFieldInfo f6 = new SerialFieldInfo("Alignment",
                typeof(Alignment),
                this.Alignment,
                Alignment.Left,
                null,
                null);
            fields.Add(f6);

            SerialFieldInfo f7 = new SerialFieldInfo("LineAlignment",
                typeof(StringAlignment),
                this.LineAlignment,
                StringAlignment.Center,
                null,
                null);
            fields.Add(f7);

            SerialFieldInfo f8 = new SerialFieldInfo("StringTrimming",
                typeof(StringTrimming),
                this.StringTrimming,
                StringTrimming.EllipsisCharacter,
                null,
                null);
            fields.Add(f8);

            SerialFieldInfo f9 = new SerialFieldInfo("Padding",
                typeof(Padding),
                this.Padding,
                System.Windows.Forms.Padding.Empty,
                null,
                null);
            fields.Add(f9);

            SerialFieldInfo f10 = new SerialFieldInfo("ColumnDisplayStyle",
                typeof(ColumnDisplayStyle),
                this.ColumnDisplayStyle,
                ColumnDisplayStyle.Text,
                null,
                null);
            fields.Add(f10);

            SerialFieldInfo f11 = new SerialFieldInfo("GapTextAndGraph",
                typeof(int),
                this.GapTextAndGraph,
                defaultGapTextAndGraph,
                null,
                null);
            fields.Add(f11);

            // The column font goes out as a LOGFONT and comes back through
            // DrawObject.ConvertToFont; LOGFONT.Empty is its default.
            SerialFieldInfo f12 = new SerialFieldInfo("ContextTextFont",
                typeof(LOGFONT),
                DrawObject.GetLogFont(this.ContextTextFont),
                LOGFONT.Empty,
                new Func<object, object>(DrawObject.ConvertToFont),
                null);
            fields.Add(f12);

            return fields;
        }

        #endregion

        #region IDisposable 成员

        /// <summary>
        /// IDisposable:用以释放非托管资源
        /// </summary>
        public void Dispose()
        {
            // Releases the HeaderStyle and skips the finalizer.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// 获取单元字体
        /// </summary>
        /// <param name="isHeader">是否表头</param>
        /// <returns>单元字体</returns>
        internal Font GetTextFont(bool isHeader)
        {
            // Header cells always get a clone of the header font with no fallback, so HeaderStyle
            // and its Font must be non-null.
            if (isHeader)
            {
                return (Font)this.HeaderStyle.Font.Clone();
            }

            // Content fallback order: the column font first, then defaultFont when there is no
            // table or the table has no font, otherwise the table font. Example: with no column
            // font and a table font set, this returns a clone of the table font.
            if (this.ContextTextFont != null)
            {
                return (Font)this.ContextTextFont.Clone();
            }
            else if (table == null ||
                     table != null && table.TextFont == null)
            {
                return (Font)defaultFont.Clone();
            }

            return (Font)table.TextFont.Clone();
        }

        /// <summary>
        /// 获取背景色
        /// </summary>
        /// <returns>背景色</returns>
        internal Color GetBackColor()
        {
            // Requires a non-null table; the column holds no color of its own.
            return this.table.BackColor;
        }

        /// <summary>
        /// 获取文字颜色
        /// </summary>
        /// <returns>文字颜色</returns>
        internal Color GetTextColor()
        {
            // Same requirement as GetBackColor; the table's text color becomes each new cell's
            // text color.
            return this.table.TextColor;
        }

        /// <summary>
        /// 释放内存
        /// </summary>
        /// <param name="disposing">是否释放资源</param>
        virtual protected void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }
            // HeaderStyle disposes its font and is then nulled, so a second call does nothing and
            // header cells can no longer be created from this column.
            if (this.HeaderStyle != null)
            {
                this.HeaderStyle.Dispose();
                this.HeaderStyle = null;
            }
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~TableColumn()
        {
            // Dispose(false) returns immediately, so finalization releases nothing here.
            Dispose(false);
        }
    }
}
