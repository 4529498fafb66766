/*
 * A table drawing object for chromatography peaks that takes its allowed column types and their
 * display names from ColumnTypeHelper, and copies itself through the base table's
 * FillTableContent.
 */
using System.Collections.Generic;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 糖化色谱峰表格
    /// </summary>
    public class A1cChromaTable : TableBase
    {
        /// <summary>
        /// A default table is 20 by 20 at the origin.
        /// </summary>
        public A1cChromaTable()
            : this(0, 0, 20, 20)
        {
        }

        public A1cChromaTable(int x, int y, int width, int height)
            : base(x, y, width, height)
        {
        }

        public override List<string> GetSupportColumnType()
        {
            return ColumnTypeHelper.AllChromaTableSupportColumn;
        }

        public override string GetColumnDisplayName(string columnType, bool isHeader = false)
        {
            // A null or empty column type yields an empty name without a lookup; isHeader does not
            // change the result.
            if (string.IsNullOrEmpty(columnType))
            {
                return string.Empty;
            }
            return ColumnTypeHelper.GetChromaTableColumnDisplayName(columnType);
        }

        public override DrawObject Clone(bool isSameUniqueID)
        {
            A1cChromaTable table = new A1cChromaTable(Rectangle.X, Rectangle.Y, Rectangle.Width, Rectangle.Height);
            FillTableContent(table, isSameUniqueID);
            return table;
        }
    }
}
