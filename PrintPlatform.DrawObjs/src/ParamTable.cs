/*
 * A parameter-results table whose column set and display names come from ColumnTypeHelper; Clone
 * builds a table with the same rectangle and lets FillTableContent copy the rest.
 */
using System.Collections.Generic;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 多参数结果表格
    /// </summary>
    public class ParamTable : TableBase
    {
        public ParamTable()
            : this(0, 0, 20, 20)
        {
        }

        public ParamTable(int x, int y, int width, int height)
            : base(x, y, width, height)
        {
        }

        public override List<string> GetSupportColumnType()
        {
            return ColumnTypeHelper.AllParamTableSupportColumn;
        }

        public override string GetColumnDisplayName(string columnType, bool isHeader = false)
        {
            // && binds tighter than ||, so an empty string is returned for an empty column type,
            // or for a header request on a column whose display flag is false.
            if (string.IsNullOrEmpty(columnType) || isHeader && !ColumnTypeHelper.GetParamTableColumnIsDisplayName(columnType))
            {
                return string.Empty;
            }
            return ColumnTypeHelper.GetParamTableColumnDisplayName(columnType);
        }

        public override DrawObject Clone(bool isSameUniqueID)
        {
            ParamTable table = new ParamTable(Rectangle.X, Rectangle.Y, Rectangle.Width, Rectangle.Height);
            FillTableContent(table, isSameUniqueID);
            return table;
        }
    }
}
