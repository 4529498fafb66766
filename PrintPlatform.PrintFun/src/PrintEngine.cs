/*
 * Loads a print template into one flat list of drawing objects (al), fills those objects by print
 * ID, and keeps table-control data in hashtables until a derived class such as PrintSerial lays
 * out the rows. ReadTemplate must come first: it replaces al, and then Init resets the page
 * counters and every collected value and rebuilds the table layout from the new al. The data
 * setters find targets through FindPrintObj, which prefers the first match that has no value yet.
 * The styled setters store a clone of the target, keyed by its position in al, before they change
 * it. Pages are written as numbered XML files in a temp directory, and the print, preview and
 * page-drawing steps belong to derived classes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PrintPlatform.Common;
using PrintPlatform.DrawObjs;
using PrintPlatform.TemplateManager;

namespace PrintPlatform.PrintFun
{
    /// <summary>
    /// 旧式表格控件（表格属性框及其表头、数据单元）的版面信息。坐标单位为毫米。
    /// </summary>
    public class TableCtrlInfo
    {
        /// <summary>表格属性框</summary>
        public DrawTableProperty drPropTable;
        /// <summary>表格左上角</summary>
        public Point src;
        /// <summary>表头单元（模板中的对象），自左至右</summary>
        public List<DrawObject> drawHead = new List<DrawObject>();
        /// <summary>表头单元原来的文本样式</summary>
        public List<TextStyle> drawHeadTxtStyleOrg = new List<TextStyle>();
        /// <summary>表头单元原来是否带边框</summary>
        public List<bool> headBorderLine = new List<bool>();
        /// <summary>数据单元的样板（复制出新行用），自左至右</summary>
        public List<DrawObject> drawCells = new List<DrawObject>();
        /// <summary>第一页可打印的数据行数</summary>
        public int row;
        /// <summary>数据列数</summary>
        public int column;
        /// <summary>不重复表头时，后续页多出的行数</summary>
        public int addRow;
        /// <summary>
        /// Stored only by SetTableRepeatCells, SetTableBlankCells and SetTableTailCells, which
        /// change these fields and lay out nothing.
        /// </summary>
        public int repeatHead;
        public int repeatCell;
        public int blankHead;
        public int blankCell;
        public int tailHead;
        public int tailCell;
        /// <summary>分行打印时每页是否重复表头</summary>
        public bool isRepeatPrintHead = true;
    }

    /// <summary>
    /// 打印引擎：读取模板、按打印ID填写数据、保存每页的临时模板文件并打印。
    /// 模板对象的坐标以毫米为单位；每页以"页号.xml"保存在临时目录中。
    /// </summary>
    public class PrintEngine : PrintDocument
    {
        /// <summary>
        /// The page and total-page IDs are matched exactly by SetPageData, as is the table-property
        /// ID. The head and cell IDs are prefixes tested with StartsWith, so any ID that begins
        /// with them counts as a header or data cell.
        /// </summary>
        private const string PagePrintID = "PRINTID_COMMON_PAGE";
        private const string TotalPagePrintID = "PRINTID_COMMON_TOTALPAGE";
        private const string TablePropertyPrintID = "PRINTID_TABLE_PROPERTY";
        private const string TableHeadPrintID = "PRINTID_TABLE_HEAD";
        private const string TableCellPrintID = "PRINTID_STAT_STATIS";

        #region 变量
        /// <summary>当前页的打印对象</summary>
        protected ArrayList al = new ArrayList();
        /// <summary>
        /// Set through SetHeadInfo. While it is null, CopyPrintObjs returns false and
        /// GetTemplateType returns -1.
        /// </summary>
        protected TplHeadInfo headInfo;
        /// <summary>
        /// Init sets both to zero; the StartPrint and StartPreview overrides reset them again.
        /// </summary>
        protected int totalCopys;
        protected int printCopys;
        /// <summary>
        /// Set by ReviseOffset and added to every object's position when a saved page is drawn.
        /// </summary>
        protected int offsetX;
        protected int offsetY;
        /// <summary>正在填写（最后保存）的页号，从1开始</summary>
        protected int curPageNum = 1;
        /// <summary>正在打印的页号</summary>
        protected int printPageNum = 1;
        /// <summary>本次打印之前已有的页数</summary>
        protected int preTotalPageNum;
        /// <summary>
        /// SetPrintTempDir replaces this path, and SavePrintTempFile creates the folder when it
        /// does not exist.
        /// </summary>
        protected string printTempPath = Path.Combine(Path.GetTempPath(), "PrintTemp");

        /// <summary>被修改属性的对象：对象在al中的位置 -> 修改前的副本</summary>
        protected Hashtable hashDroToIndex = new Hashtable();
        /// <summary>表格数据：Point(行,列) -> 内容</summary>
        protected Hashtable hashPosToValue = new Hashtable();
        /// <summary>
        /// Keyed by Point(row, column) like hashPosToValue. Only non-empty properties are stored,
        /// so a missing key means the cell keeps its template look.
        /// </summary>
        protected Hashtable hashPosToFont = new Hashtable();
        protected Hashtable hashPosToTxtproperty = new Hashtable();
        /// <summary>表头：序号 -> 文本属性</summary>
        protected Hashtable hashTableHeadIndexToTxtproperty = new Hashtable();
        /// <summary>
        /// Column span per cell; a missing entry is read as a span of 1.
        /// </summary>
        private readonly Hashtable hashPosToColSpan = new Hashtable();
        /// <summary>
        /// Header text by column index; SetPrintTableHeadData pads it with empty strings so any
        /// non-negative index can be written.
        /// </summary>
        protected List<string> tableHead = new List<string>();

        /// <summary>
        /// True only when InitTableCtrlInfo found the table frame and its leftmost data cell has a
        /// positive height; SetPrintTableData refuses all data while it is false.
        /// </summary>
        protected bool hasTableCtrl;
        protected TableCtrlInfo tableCtrlInfo = new TableCtrlInfo();
        /// <summary>第一行数据单元（模板中的对象）</summary>
        protected List<DrawObject> rowCell = new List<DrawObject>();
        /// <summary>第一行数据单元原来的副本，用于恢复字体和样式</summary>
        protected List<DrawObject> firstRowCellsForRestore = new List<DrawObject>();
        /// <summary>已填写的最大数据行、列号</summary>
        protected int dataTableRow;
        /// <summary>
        /// Highest row and column indices written so far, so a single value at (0, 0) counts as one
        /// row and one column.
        /// </summary>
        protected int dataTableColumn;
        #endregion

        public bool IsRemovePrintHardMargin { get; set; }

        public bool IsTaskPagesSeries { get; set; }

        #region 模板读取
        /// <summary>
        /// 开始填写一套新数据：页号、已填数据和表格版面回到初始状态
        /// </summary>
        public virtual void Init()
        {
            curPageNum = 1;
            printPageNum = 1;
            preTotalPageNum = 0;
            totalCopys = 0;
            printCopys = 0;
            hashDroToIndex.Clear();
            hashPosToValue.Clear();
            hashPosToFont.Clear();
            hashPosToTxtproperty.Clear();
            hashTableHeadIndexToTxtproperty.Clear();
            hashPosToColSpan.Clear();
            tableHead.Clear();
            dataTableRow = 0;
            dataTableColumn = 0;
            // Runs last because it scans the objects now in al, which ReadTemplate has just
            // replaced.
            InitTableCtrlInfo();
        }

        public TplHeadInfo ReadHeadTemplate(string name)
        {
            return TemplateReader.ReadTemplateInfo(name);
        }

        public void SetHeadInfo(TplHeadInfo info)
        {
            headInfo = info;
        }

        public bool ReadTemplate(string name)
        {
            // A failed read returns before Init, so the previous objects, counters and data all
            // remain.
            if (!ReadOriginalTemplate(name))
            {
                return false;
            }
            Init();
            return true;
        }

        public virtual bool ReadNextTemplate(string name, bool pageSeries)
        {
            // pageSeries is ignored at this level.
            return ReadTemplate(name);
        }

        /// <summary>
        /// 读取模板对象，业务对象展开为其中的对象，表格属性框之后跟上其单元
        /// </summary>
        protected bool ReadOriginalTemplate(string name)
        {
            ArrayList objs = new TemplateReader().Read(name);
            if (objs == null)
            {
                return false;
            }
            // The list is replaced only after the reader returned objects.
            al = new ArrayList();
            foreach (object obj in objs)
            {
                AddTemplateObj(obj as DrawObject);
            }
            return true;
        }

        private void AddTemplateObj(DrawObject obj)
        {
            if (obj == null)
            {
                return;
            }
            // Business-object groups are flattened recursively, and the group object itself is
            // never added to al.
            DrawBusinessObjs bsObjs = obj as DrawBusinessObjs;
            if (bsObjs != null)
            {
                bsObjs.ObjList.ForEach(AddTemplateObj);
                return;
            }
            al.Add(obj);
            DrawTableProperty table = obj as DrawTableProperty;
            if (table != null)
            {
                // The frame goes in first, followed by its sub-objects, so every cell is also its
                // own entry in al and can be found and moved by ID.
                al.AddRange(table.subObjs);
            }
        }

        public virtual void SetOnePageTwoReport(bool value)
        {
        }

        private void InitTableCtrlInfo()
        {
            TableCtrlInfo oldInfo = tableCtrlInfo;
            tableCtrlInfo = new TableCtrlInfo();
            // Only the repeat-header flag is carried into the new layout, so
            // SetTableRepeatCells(bool) still holds after Init or a new template; every other
            // field is reset.
            tableCtrlInfo.isRepeatPrintHead = oldInfo.isRepeatPrintHead;
            rowCell = new List<DrawObject>();
            firstRowCellsForRestore = new List<DrawObject>();
            hasTableCtrl = false;

            // If several frames carry the table-property ID, only the first in al is used.
            DrawTableProperty table = al.OfType<DrawTableProperty>().FirstOrDefault(t => t.PrintID == TablePropertyPrintID);
            if (table == null)
            {
                return;
            }
            // Sorting by left edge makes a cell's column index its left-to-right position,
            // whatever its order in the template.
            rowCell = table.subObjs.Where(o => o.PrintID.StartsWith(TableCellPrintID)).OrderBy(o => o.LeftX()).ToList();
            // Requiring a positive height keeps the row calculation below from dividing by zero.
            if (rowCell.Count == 0 || rowCell[0].Height() <= 0)
            {
                return;
            }

            tableCtrlInfo.drPropTable = table;
            tableCtrlInfo.src = table.ScrPoint;
            tableCtrlInfo.drawHead = table.subObjs.Where(o => o.PrintID.StartsWith(TableHeadPrintID)).OrderBy(o => o.LeftX()).ToList();
            foreach (DrawObject head in tableCtrlInfo.drawHead)
            {
                tableCtrlInfo.drawHeadTxtStyleOrg.Add(head.GetTextStyle());
                DrawRgn rgn = head as DrawRgn;
                tableCtrlInfo.headBorderLine.Add(rgn != null && rgn.IsPrintBorderLine);
            }
            // drawCells and firstRowCellsForRestore are separate clones, while rowCell keeps the
            // live template objects that receive row 0's data.
            tableCtrlInfo.drawCells = rowCell.Select(c => c.Clone(false)).ToList();
            firstRowCellsForRestore = rowCell.Select(c => c.Clone(false)).ToList();
            tableCtrlInfo.column = rowCell.Count;
            // Example: frame bottom 200, first cell top 100, cell height 20 gives (200 - 100) / 20
            // = 5 rows. Integer division truncates, and a cell lying below the frame bottom still
            // gives 1.
            tableCtrlInfo.row = Math.Max(1, (table.BottomY() - rowCell[0].TopY()) / rowCell[0].Height());
            hasTableCtrl = true;
        }
        #endregion

        #region 按打印ID填写数据
        public virtual bool SetPrintData(string id, string value)
        {
            int index = 0;
            FindIDResult result = FindIDResult.NoFind;
            // Returns false only when nothing matches. Otherwise it writes the first unset match,
            // or overwrites the last match when every match already holds a value.
            DrawObject obj = FindPrintObj(id, ref result, ref index);
            if (result == FindIDResult.NoFind)
            {
                return false;
            }
            obj.SetData(value);
            return true;
        }

        public virtual bool SetPrintData(int groupIndex, string id, string value)
        {
            int index = 0;
            FindIDResult result = FindIDResult.NoFind;
            // Same as the ID-only form, but only objects with this group number count.
            DrawObject obj = FindPrintObj(groupIndex, id, ref result, ref index);
            if (result == FindIDResult.NoFind)
            {
                return false;
            }
            obj.SetData(value);
            return true;
        }

        public virtual bool ResetPrintData(int groupIndex, string id, string value)
        {
            // Here it does the same as SetPrintData; derived classes can override it so that it
            // never inserts new objects.
            return SetPrintData(groupIndex, id, value);
        }

        public virtual bool SetExPrintData(string id, string value, TextProperty property, FontProperty font)
        {
            int index = 0;
            FindIDResult result = FindIDResult.NoFind;
            // The find result is not checked here: a missing ID gives a null object, which
            // SetExData rejects through its DrawTextRect test.
            return SetExData(FindPrintObj(id, ref result, ref index), index, value, property, font);
        }

        public virtual bool SetExPrintData(int groupIndex, string id, string value, TextProperty property, FontProperty font)
        {
            int index = 0;
            FindIDResult result = FindIDResult.NoFind;
            return SetExData(FindPrintObj(groupIndex, id, ref result, ref index), index, value, property, font);
        }

        public virtual bool SetExPrintData(string id, string value, TextProperty property)
        {
            return SetExPrintData(id, value, property, null);
        }

        public virtual bool SetExPrintData(int groupIndex, string id, string value, TextProperty property)
        {
            return SetExPrintData(groupIndex, id, value, property, null);
        }

        public virtual bool SetExPrintData(string id, string value, FontProperty font)
        {
            return SetExPrintData(id, value, null, font);
        }

        public virtual bool SetExPrintData(int groupIndex, string id, string value, FontProperty font)
        {
            return SetExPrintData(groupIndex, id, value, null, font);
        }

        private bool SetExData(DrawObject obj, int index, string value, TextProperty property, FontProperty font)
        {
            // Both checks come before any change, so a non-text target or a bad font leaves the
            // object untouched.
            if (!(obj is DrawTextRect) || !FontValid(font))
            {
                return false;
            }
            // The clone is saved before the style and font change, so it keeps the object's look
            // from before this call.
            ReserveProperty(obj, index);
            SetTextProperty(obj, property);
            SetFontProperty(obj, font);
            obj.SetData(value);
            return true;
        }

        /// <summary>
        /// 通过反射设置分组内所有该打印ID对象的属性
        /// </summary>
        public bool SetPrintPropertyValue(int groupIndex, string id, string propertyName, object value, object[] index)
        {
            bool found = false;
            // Every object matching the ID and group is changed, not just the first one.
            foreach (DrawObject obj in al.OfType<DrawObject>().Where(o => o.PrintID == id && o.GroupIndex == groupIndex))
            {
                // GetProperty looks up a public property by its exact name. A value of the wrong
                // type makes SetValue throw, and that exception is not caught here.
                System.Reflection.PropertyInfo property = obj.GetType().GetProperty(propertyName);
                if (property != null)
                {
                    // index is passed on for indexed properties and is null for ordinary ones.
                    property.SetValue(obj, value, index);
                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// 第一个未填写数据的对象优先；都已填写时返回最后一个
        /// </summary>
        protected virtual DrawObject FindPrintObj(string id, ref FindIDResult result, ref int index)
        {
            return FindPrintObj(o => o.PrintID == id, ref result, ref index);
        }

        protected virtual DrawObject FindPrintObj(int groupIndex, string id, ref FindIDResult result, ref int index)
        {
            return FindPrintObj(o => o.PrintID == id && o.GroupIndex == groupIndex, ref result, ref index);
        }

        /// <summary>
        /// Example: three matches where only the third has no value returns the third with
        /// FindAndNoSet. If all three hold values, it returns the third with FindAndSet. index is
        /// the returned object's position in al.
        /// </summary>
        private DrawObject FindPrintObj(Func<DrawObject, bool> match, ref FindIDResult result, ref int index)
        {
            index = 0;
            result = FindIDResult.NoFind;
            DrawObject found = null;
            for (int i = 0; i < al.Count; i++)
            {
                DrawObject obj = al[i] as DrawObject;
                if (obj != null && match(obj))
                {
                    found = obj;
                    index = i;
                    if (!obj.HasSetData())
                    {
                        result = FindIDResult.FindAndNoSet;
                        break;
                    }
                    result = FindIDResult.FindAndSet;
                }
            }
            return found;
        }

        /// <summary>
        /// 第index个（从0开始）该打印ID的对象，没有时返回null
        /// </summary>
        private DrawObject FindPrintCtrl(string id, int index)
        {
            // Counts every object with this ID, whether it holds a value or not, in al order.
            return al.OfType<DrawObject>().Where(o => o.PrintID == id).Skip(index).FirstOrDefault();
        }

        public bool SetPrintIDSize(string id, int index, int width, int height)
        {
            // Width and height go straight to the object, in the same units as its coordinates.
            DrawObject obj = FindPrintCtrl(id, index);
            if (obj == null)
            {
                return false;
            }
            obj.SetWidth(width);
            obj.SetHeight(height);
            return true;
        }

        public bool GetPrintIDSize(string id, int index, ref int width, ref int height)
        {
            DrawObject obj = FindPrintCtrl(id, index);
            if (obj == null)
            {
                return false;
            }
            width = obj.Width();
            height = obj.Height();
            return true;
        }

        public bool SetIDIsPrint(bool bPrint, string id, int index)
        {
            DrawObject obj = FindPrintCtrl(id, index);
            if (obj == null)
            {
                return false;
            }
            // Only this one object is affected; others with the same ID keep their own IsPrint.
            obj.IsPrint = bPrint;
            return true;
        }

        public bool ClearSetData(string id, int index)
        {
            DrawObject obj = FindPrintCtrl(id, index);
            if (obj == null)
            {
                return false;
            }
            // Clearing the value makes FindPrintObj treat this object as unset again.
            obj.ClearSetData();
            return true;
        }

        public bool FindPrintCtrlID(string id, int index)
        {
            return FindPrintCtrl(id, index) != null;
        }

        public bool PrintCtrlIDHasSetDate(string id, int index)
        {
            DrawObject obj = FindPrintCtrl(id, index);
            return obj != null && obj.HasSetData();
        }

        public int GetSpecialObjectCountInTpl(string objID)
        {
            return al.OfType<DrawObject>().Count(o => o.PrintID == objID);
        }

        public bool IsMatchPrintId(string regexStr)
        {
            // A new Regex is built for each call, and an invalid pattern throws. Objects without a
            // print ID are skipped.
            Regex regex = new Regex(regexStr);
            return al.OfType<DrawObject>().Any(o => o.PrintID != null && regex.IsMatch(o.PrintID));
        }
        #endregion

        #region 表格对象（TableBase）
        protected TableBase FindTable(Type tableType)
        {
            // Matches the exact runtime type, so a subclass of tableType is not found.
            return al.OfType<TableBase>().FirstOrDefault(t => t.GetType() == tableType);
        }

        protected TableBase FindTable(string printId, int index)
        {
            // index counts only tables with this print ID, in al order.
            return al.OfType<TableBase>().Where(t => t.PrintID == printId).Skip(index).FirstOrDefault();
        }

        public int GetTableMaxRowCountPerPage(Type tableType)
        {
            TableBase table = FindTable(tableType);
            // Returns 0 both when no table is found and when the table reports zero rows.
            return table == null ? 0 : table.MaxRowCountPerPage;
        }

        public int GetTableMaxRowCountPerPage(string printId, int index)
        {
            TableBase table = FindTable(printId, index);
            return table == null ? 0 : table.MaxRowCountPerPage;
        }

        public virtual bool SetTableHeaderData(Type tableType, TableRowData headerRowData)
        {
            TableBase table = FindTable(tableType);
            // False when no table matches or when the table rejects the header row.
            return table != null && table.FillHeaderRowData(headerRowData);
        }

        public virtual bool SetTableHeaderData(string printId, int index, TableRowData headerRowData)
        {
            TableBase table = FindTable(printId, index);
            return table != null && table.FillHeaderRowData(headerRowData);
        }

        public virtual bool SetTableCategoryNames(string printId, int index, List<string> categoryNames)
        {
            TableBase table = FindTable(printId, index);
            return table != null && table.FillCategoryNames(categoryNames);
        }

        public virtual bool AddTableRowData(Type tableType, TableRowData rowData)
        {
            TableBase table = FindTable(tableType);
            // Rows go to the first table of exactly this type, in the order the calls are made.
            return table != null && table.FillRowData(rowData);
        }

        public virtual bool AddTableRowData(string printId, int index, TableRowData rowData)
        {
            TableBase table = FindTable(printId, index);
            return table != null && table.FillRowData(rowData);
        }
        #endregion

        #region 表格控件数据
        public bool SetPrintTableData(int row, int column, string value)
        {
            return SetPrintTableData(row, column, value, 1);
        }

        public bool SetPrintTableData(int row, int column, string value, int colSpan)
        {
            // Indices are not checked against the template's row capacity; the layout step adds
            // rows for every index up to dataTableRow.
            if (!hasTableCtrl || row < 0 || column < 0)
            {
                return false;
            }
            Point key = new Point(row, column);
            // Writing the same cell again replaces its value and span, but a font or text property
            // stored by an earlier call stays.
            hashPosToValue[key] = value;
            hashPosToColSpan[key] = colSpan;
            // These maximums only grow until Init clears them.
            dataTableRow = Math.Max(dataTableRow, row);
            dataTableColumn = Math.Max(dataTableColumn, column);
            return true;
        }

        public bool SetExPrintTableData(int row, int column, string value, TextProperty property, FontProperty font, int colSpan)
        {
            // The font is checked before the value is stored, so a rejected font stores nothing
            // for this cell.
            if (!FontValid(font) || !SetPrintTableData(row, column, value, colSpan))
            {
                return false;
            }
            Point key = new Point(row, column);
            if (property != null && !property.IsEmpty)
            {
                hashPosToTxtproperty[key] = property;
            }
            if (font != null && !font.IsEmpty)
            {
                hashPosToFont[key] = font;
            }
            return true;
        }

        public bool SetExPrintTableData(int row, int column, string value, FontProperty font, int colSpan)
        {
            return SetExPrintTableData(row, column, value, null, font, colSpan);
        }

        public bool SetExPrintTableData(int row, int column, string value, TextProperty property, int colSpan)
        {
            return SetExPrintTableData(row, column, value, property, null, colSpan);
        }

        public bool SetPrintTableHeadData(int index, string value)
        {
            if (index < 0)
            {
                return false;
            }
            // Example: writing index 3 into an empty list first adds four empty strings, then
            // replaces the fourth.
            while (tableHead.Count <= index)
            {
                tableHead.Add(string.Empty);
            }
            tableHead[index] = value;
            return true;
        }

        public bool SetPrintTableHeadData(int index, string value, TextProperty property)
        {
            if (!SetPrintTableHeadData(index, value))
            {
                return false;
            }
            if (property != null && !property.IsEmpty)
            {
                hashTableHeadIndexToTxtproperty[index] = property;
            }
            return true;
        }

        public bool SetTableBlankCells(int heads, int cells)
        {
            // The counts are stored even without a table control; the return value only reports
            // whether one exists.
            tableCtrlInfo.blankHead = heads;
            tableCtrlInfo.blankCell = cells;
            return hasTableCtrl;
        }

        public bool SetTableRepeatCells(int heads, int cells)
        {
            tableCtrlInfo.repeatHead = heads;
            tableCtrlInfo.repeatCell = cells;
            return hasTableCtrl;
        }

        public bool SetTableRepeatCells(bool isRepeat)
        {
            tableCtrlInfo.isRepeatPrintHead = isRepeat;
            return hasTableCtrl;
        }

        public bool SetTableTailCells(int heads, int cells)
        {
            tableCtrlInfo.tailHead = heads;
            tableCtrlInfo.tailCell = cells;
            return hasTableCtrl;
        }

        /// <summary>
        /// 跨列的单元格取所跨各列宽度之和
        /// </summary>
        protected void SetColSpanWidth(DrawObject obj, int column, Point key)
        {
            // Example: column 1 with span 3 and template widths 20, 30 and 25 for columns 1 to 3
            // gives width 75. A span that runs past the last column is cut at the last column.
            object span = hashPosToColSpan[key];
            int colSpan = span == null ? 1 : (int)span;
            if (colSpan <= 1)
            {
                return;
            }
            int width = 0;
            for (int i = column; i < column + colSpan && i < tableCtrlInfo.drawCells.Count; i++)
            {
                width += tableCtrlInfo.drawCells[i].Width();
            }
            obj.SetWidth(width);
        }

        /// <summary>
        /// 每4个点（左上、左下、右上、右下）为一个单元，为其加上四条边框线，返回加入al的线条数
        /// </summary>
        protected int AddTableHeadLine(List<Point> points)
        {
            int lines = 0;
            // Points come in groups of four: top-left, bottom-left, top-right, bottom-right. The
            // lines drawn are the top, bottom, left and right edges. A trailing group with fewer
            // than four points draws nothing, so 8 points give 8 lines.
            for (int i = 0; i + 3 < points.Count; i += 4)
            {
                Point lt = points[i], lb = points[i + 1], rt = points[i + 2], rb = points[i + 3];
                al.Add(new DrawLine(lt.X, lt.Y, rt.X, rt.Y));
                al.Add(new DrawLine(lb.X, lb.Y, rb.X, rb.Y));
                al.Add(new DrawLine(lt.X, lt.Y, lb.X, lb.Y));
                al.Add(new DrawLine(rt.X, rt.Y, rb.X, rb.Y));
                lines += 4;
            }
            return lines;
        }

        public virtual void AddCellsLine(string id, int start, int end)
        {
        }

        /// <summary>
        /// 模板中表格控件每页可打印的数据行数减一；没有表格控件时为0
        /// </summary>
        public int GetTableRowsInTpl(string tplFilename)
        {
            // The template is read separately, and al and the engine's table state stay unchanged.
            ArrayList objs = new TemplateReader().Read(tplFilename);
            if (objs == null)
            {
                return 0;
            }
            DrawTableProperty table = objs.OfType<DrawTableProperty>().FirstOrDefault(t => t.PrintID == TablePropertyPrintID);
            if (table == null)
            {
                return 0;
            }
            // Takes the first cell with a positive height in template order, not the leftmost one.
            // Example: bottom 200, cell top 100, height 20 gives 5 - 1 = 4.
            DrawObject cell = table.subObjs.FirstOrDefault(o => o.PrintID.StartsWith(TableCellPrintID) && o.Height() > 0);
            if (cell == null)
            {
                return 0;
            }
            return Math.Max(0, (table.BottomY() - cell.TopY()) / cell.Height() - 1);
        }
        #endregion

        #region 属性修改与恢复
        /// <summary>
        /// 记录对象被修改前的样子，每个位置只记录第一次
        /// </summary>
        protected void ReserveProperty(DrawObject obj, int index)
        {
            // Keyed by position in al, so later changes to the same position keep the first saved
            // clone, which is the original look.
            if (!hashDroToIndex.ContainsKey(index))
            {
                hashDroToIndex[index] = obj.Clone(true);
            }
        }

        protected void SetTextProperty(DrawObject obj, TextProperty property)
        {
            if (obj == null || property == null || property.IsEmpty)
            {
                return;
            }
            TextStyle style = obj.GetTextStyle();
            // An object without a text style is left as it is.
            if (style != null)
            {
                style.FillTextStyle(property);
                obj.SetTextStyle(style);
            }
        }

        protected void SetFontProperty(DrawObject obj, FontProperty font)
        {
            if (obj == null || font == null || font.IsEmpty)
            {
                return;
            }
            LOGFONT logFont = obj.GetFont();
            // An object without a font is left as it is.
            if (logFont != null)
            {
                logFont.SetFontProperty(font);
                obj.SetFont(logFont);
            }
        }

        /// <summary>
        /// 字号须为正数，字体名须为已安装的字体
        /// </summary>
        protected bool FontValid(FontProperty font)
        {
            // A null or empty font means "no font change" and is accepted.
            if (font == null || font.IsEmpty)
            {
                return true;
            }
            // Size is checked only when its flag is set, so an unflagged size is never tested.
            if ((font.PropertyFlag & FontPropertySetMark.Size) != 0 && font.Size <= 0)
            {
                return false;
            }
            if ((font.PropertyFlag & FontPropertySetMark.Name) != 0)
            {
                // The name must equal an installed family name exactly, using ordinary
                // case-sensitive string comparison.
                return !string.IsNullOrEmpty(font.Name)
                    && FontFamily.Families.Any(f => f.Name == font.Name);
            }
            return true;
        }
        #endregion

        #region 页面保存与打印
        public void SetPrintTempDir(string dirName)
        {
            printTempPath = dirName;
        }

        /// <summary>
        /// 把当前页的对象保存为临时目录下的"当前页号.xml"
        /// </summary>
        protected void SavePrintTempFile()
        {
            if (!Directory.Exists(printTempPath))
            {
                Directory.CreateDirectory(printTempPath);
            }
            // Saving the same page number again overwrites that page's file.
            string fileName = Path.Combine(printTempPath, curPageNum.ToString() + ".xml");
            new TemplateWriter().Write(al, fileName, headInfo);
        }

        public void ClearTempFile()
        {
            if (!Directory.Exists(printTempPath))
            {
                return;
            }
            // Only XML files are deleted. A file that cannot be deleted is logged and the rest are
            // still deleted; the folder itself stays.
            foreach (string file in Directory.GetFiles(printTempPath, "*.xml"))
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception e)
                {
                    ExceptionLog.WriteToLogFile(e);
                }
            }
        }

        /// <summary>
        /// 页码对象填写当前页，总页数对象填写总页数；已由调用方填写的不变
        /// </summary>
        protected void SetPageData(DrawObject obj)
        {
            // curPageNum is the number of the last saved page, so it serves as the total. Example:
            // with 3 pages saved and page 2 printing, the page object shows 2 and the total-page
            // object shows 3.
            SetPageData(obj, printPageNum, curPageNum);
        }

        protected void SetPageData(DrawObject obj, int curNum, int totalNum)
        {
            // A value the caller set is never replaced by a page number.
            if (obj.HasSetData())
            {
                return;
            }
            if (obj.PrintID == PagePrintID)
            {
                obj.SetData(curNum.ToString());
            }
            else if (obj.PrintID == TotalPagePrintID)
            {
                obj.SetData(totalNum.ToString());
            }
        }

        protected void DisposeDrawObject(ArrayList objs)
        {
            foreach (object obj in objs)
            {
                // Entries that are not disposable are skipped, and the list keeps every entry.
                IDisposable disposable = obj as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// 两个纸张尺寸（百分之一英寸）相差不超过3即视为相同
        /// </summary>
        protected static bool IsEquals(int value1, int value2)
        {
            // Example: 827 and 830 count as the same size, and 827 and 831 do not.
            return Math.Abs(value1 - value2) <= 3;
        }

        /// <summary>
        /// 没有读入模板时不能打印
        /// </summary>
        public virtual bool StartPrint(int copies)
        {
            // Derived classes supply the real printing and preview.
            return false;
        }

        public virtual bool StartPreview(Form owner)
        {
            return false;
        }

        /// <summary>
        /// 一页打印total份时，把当前对象复制到第copyIndex份（从0开始）的位置：下移copyIndex个份高
        /// </summary>
        public bool CopyPrintObjs(int copyIndex, int total)
        {
            // Copy 0 is the original position, so copyIndex must be between 1 and total - 1.
            if (headInfo == null || total <= 0 || copyIndex <= 0 || copyIndex >= total)
            {
                return false;
            }
            // Division comes before multiplication: height 1100 with total 3 and copyIndex 2 gives
            // 1100 / 3 = 366, then 732.
            int deltaY = headInfo.PaperSize.Height / total * copyIndex;
            // The object list is taken before copies are added, so this call never copies its own
            // copies. A later call copies all earlier copies too.
            foreach (DrawObject obj in al.OfType<DrawObject>().ToList())
            {
                DrawObject copy = obj.Clone(false);
                copy.Move(0, deltaY);
                al.Add(copy);
            }
            return true;
        }

        public void ReviseOffset(int deltaX, int deltaY)
        {
            // Each call replaces the offsets instead of adding to them.
            offsetX = deltaX;
            offsetY = deltaY;
        }
        #endregion

        #region 模板与打印机信息
        public int GetTemplateType()
        {
            // Returns -1 before any head info has been set.
            return headInfo == null ? -1 : (int)headInfo.PrintType;
        }

        public bool IsOnePageDouble(string name)
        {
            // Each query reads the template's head info again and returns false when it cannot be
            // read.
            TplHeadInfo info = ReadHeadTemplate(name);
            return info != null && info.IsOnePageTwoReport;
        }

        public bool EnableGroupIndex(string name)
        {
            TplHeadInfo info = ReadHeadTemplate(name);
            return info != null && info.EnableGroupIndex;
        }

        public bool IsDoubleColumn(string name)
        {
            TplHeadInfo info = ReadHeadTemplate(name);
            return info != null && info.DoubleColumn;
        }

        public bool IsSupportsColor()
        {
            // Uses the printer currently set on this PrintDocument.
            return PrinterSettings.SupportsColor;
        }

        public bool IsColorPrinting()
        {
            // Colour printing needs both printer support and colour turned on in the default page
            // settings.
            return PrinterSettings.SupportsColor && DefaultPageSettings.Color;
        }
        #endregion
    }
}
