/*
 * Holds table data before drawing. TableCellData carries one cell's column type and content, with
 * optional text and font properties. TableRowData indexes those cells by column type for lookup.
 */
using System;
using System.Collections.Generic;


namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 表格单元格数据描述类
    /// </summary>
    public class TableCellData
    {
        /// <summary>
        /// 列类型
        /// </summary>
        private string columnType = string.Empty;

        /// <summary>
        /// 内容
        /// </summary>
        private string content = string.Empty;

        /// <summary>
        /// 文本属性
        /// </summary>
        private TextProperty textProperty = TextProperty.Empty;

        /// <summary>
        /// 字体属性
        /// </summary>
        private FontProperty fontProperty = FontProperty.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="colType">列类型</param>
        /// <param name="content">内容</param>
        public TableCellData(string colType, string content)
        {
            // Neither argument is checked; a null or empty column type makes
            // TableRowData.AddCellData drop the cell.
            this.columnType = colType;
            this.content = content;
        }

        /// <summary>
        /// 列类型属性
        /// </summary>
        public string ColumnType
        {
            get { return columnType; }
        }

        /// <summary>
        /// 列内容属性
        /// </summary>
        public string Content
        {
            // Content is returned exactly as given, which may be null.
            get { return content; }
        }

        /// <summary>
        /// 文本属性
        /// </summary>
        public TextProperty TextStyle
        {
            get { return textProperty; }
        }

        /// <summary>
        /// 字体属性
        /// </summary>
        public FontProperty FontProperty
        {
            get { return fontProperty; }
        }

        /// <summary>
        /// 设置文本属性
        /// </summary>
        /// <param name="property">文本属性</param>
        public void SetTextProperty(TextProperty property)
        {
            // An empty property is ignored, so an earlier non-empty value stays in place.
            if (property.IsEmpty)
            {
                return;
            }
             this.textProperty = property;
        }

        /// <summary>
        /// 设置字体属性
        /// </summary>
        /// <param name="property">字体属性</param>
        public void SetFontProperty(FontProperty property)
        {
            // Same rule as SetTextProperty: empty input keeps the current font property.
            if (property.IsEmpty)
            {
                return;
            }
            this.fontProperty = property;
        }

    }


    /// <summary>
    /// 表格行数据描述类
    /// <remarks>
    /// 行数据描述类，包含按列类型的索引，用于快速查找
    /// 采用字典类数据接口，便于遍历
    /// </remarks>
    /// </summary>
    public class TableRowData
    {
        /// <summary>
        /// Null cells and cells without a column type are dropped. A later cell with the same
        /// column type replaces the earlier one.
        /// </summary>
        public void AddCellData(TableCellData cellData)
        {
            if ((cellData == null) || (String.IsNullOrEmpty(cellData.ColumnType)))
            {
                return;
            }

            this.rowData[cellData.ColumnType] = cellData;
        }

        /// <summary>
        /// Returns null for a null or empty key and for a column type that is not stored. Keys are
        /// compared case-sensitively by the default string comparer.
        /// </summary>
        public TableCellData GetCellData(string colType)
        {
            if (String.IsNullOrEmpty(colType))
            {
                return null;
            }

            if (this.rowData.ContainsKey(colType) == false)
            {
                return null;
            }

            return this.rowData[colType];
        }


        /// <summary>
        /// 具体数据 - 按列存储数据
        /// </summary>
        private Dictionary<string, TableCellData> rowData = new Dictionary<string, TableCellData>();
    }

}
