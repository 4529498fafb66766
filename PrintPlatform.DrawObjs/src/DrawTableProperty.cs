/*
 * A table frame that owns its header cells and data cells in subObjs. Clone deep-copies the
 * frame's text and attributes and clones every sub-object. ResizeSubCells picks out the two kinds
 * of cell by PrintID prefix, sorts each by left edge, and lays them out as a header row at the top
 * with the data row right below it.
 */
using System.Collections.Generic;
using System.Linq;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 表格属性框：表格区域本身，子对象为表头单元（PRINTID_TABLE_HEADn）和数据单元（PRINTID_STAT_STATISn）。
    /// 其边框开关是整个表格的边框开关。
    /// </summary>
    public class DrawTableProperty : DrawTextRect
    {
        /// <summary>
        /// The list is public and mutable; cells are told apart only by their PrintID prefix.
        /// </summary>
        public List<DrawObject> subObjs = new List<DrawObject>();

        public DrawTableProperty()
            : this(0, 0, 1, 1, TextType.Table_Cell)
        {
        }

        public DrawTableProperty(int x, int y, int width, int height, TextType type)
            : base(x, y, width, height, type)
        {
        }

        public void AddSubobjects(List<DrawObject> objs)
        {
            // Objects are appended; duplicates are not removed.
            subObjs.AddRange(objs);
        }

        public override DrawObject Clone(bool isSameUniqueID)
        {
            DrawTableProperty table = new DrawTableProperty(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, Type);
            table.CopyAttribute(this);
            table.Text = Text;
            FillDrawObjectFields(table, isSameUniqueID);
            foreach (DrawObject obj in subObjs)
            {
                // Each sub-object is cloned with the same isSameUniqueID choice as the table.
                table.subObjs.Add(obj.Clone(isSameUniqueID));
            }
            return table;
        }

        /// <summary>
        /// 表格大小改变后，每行单元按表格宽度均分，表头行在表格顶部，数据行紧接其下
        /// </summary>
        public void ResizeSubCells()
        {
            List<DrawTextRect> heads = GetCells("PRINTID_TABLE_HEAD");
            List<DrawTextRect> cells = GetCells("PRINTID_STAT_STATIS");
            // The data row starts below the first header cell's height; with no headers it starts
            // at the table top.
            int headHeight = heads.Count > 0 ? heads[0].Height() : 0;
            LayoutRow(heads, rectangle.Y);
            LayoutRow(cells, rectangle.Y + headHeight);
        }

        private List<DrawTextRect> GetCells(string printIdPrefix)
        {
            // OfType skips sub-objects that are not DrawTextRect, and sorting by LeftX keeps the
            // existing column order.
            return subObjs.OfType<DrawTextRect>().Where(o => o.PrintID.StartsWith(printIdPrefix)).OrderBy(o => o.LeftX()).ToList();
        }

        private void LayoutRow(List<DrawTextRect> row, int y)
        {
            if (row.Count == 0)
            {
                return;
            }
            // Integer division: width 100 with 3 cells gives 33 each, at X, X+33 and X+66, so 1
            // unit on the right is left over. Cell heights are not changed.
            int width = rectangle.Width / row.Count;
            for (int i = 0; i < row.Count; i++)
            {
                row[i].ScrPoint = new System.Drawing.Point(rectangle.X + i * width, y);
                row[i].SetWidth(width);
            }
        }
    }
}
