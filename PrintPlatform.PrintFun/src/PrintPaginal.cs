/*
 * Builds a multi-page print job by filling template draw objects page by page, saving each
 * finished page to a numbered XML file under printTempPath, and then replaying those files through
 * the PrintDocument page event for printing or preview. Callers fill values with SetPrintData,
 * SetExPrintData or the table methods; when an id that already holds a value on the current page
 * is set again, the page is saved, curPageNum advances, temporarily changed attributes are
 * restored and non-repeating data is cleared. Table templates are laid out only at flush time by
 * FillTableData, which splits the data into row pages and column pages. StartPrint or StartPreview
 * must follow the filling calls, because they flush the last page before OnPrintPage reads the
 * files back, using pages to number pages per section.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using PrintPlatform.DrawObjs;
using PrintPlatform.TemplateManager;
using PrintPlatform.Common;
using System.Windows.Forms;

namespace PrintPlatform.PrintFun
{
    /// 实现分页连续打印。
    public class PrintPaginal : PrintEngine
    {
        #region public
        /// <summary>
        /// Prepares the paper after the base initialisation: a transparent template paper is
        /// replaced by portrait A4 (210 x 297 mm), and so is A3 paper in one-page-two mode;
        /// SetPaper then picks the printer paper for the final size.
        /// </summary>
        public override void Init()
        {
            base.Init();

           // Frame lines belong to a single page, so starting at zero means the first page break
           // removes nothing extra from al.
           cellsFrameLines = 0;

            //模版报表纸张为透明，设置报表目录为公共文档目录
            //如果报表是两份一页，还是按以前的规则保持A3不变。
            if (headInfo.PaperType == DrawObjs.PaperType.Transparent)
            {
                headInfo.PaperType = DrawObjs.PaperType.A4;
                headInfo.Direction = TemplateManager.Direction.Vertical;
                headInfo.PaperSize = new Size(210, 297);
            }

            //拆分页报表如果是一页两份模式，需要临时修改纸张为A4
            if ( MeetOnePageTwoReport() && headInfo.PaperType == DrawObjs.PaperType.A3)
            {
                headInfo.PaperType = DrawObjs.PaperType.A4;
                headInfo.Direction = TemplateManager.Direction.Vertical;
                headInfo.PaperSize = new Size(210, 297);
            }
            else
            {
                // When the template is not one-page-two or the paper is not A3, the runtime flag
                // is cleared, so MeetOnePageTwoReport stays false from here on and OnPrintPage
                // never uses the half-sheet layout with other paper.
                pageTwoReport = false;
            }

            //设置纸张
            SetPaper(headInfo.PaperSize.Width, headInfo.PaperSize.Height, headInfo.Direction);
            // Set after SetPaper, which only picks the paper size; for horizontal templates the
            // custom size built there is already swapped, and this flag sets the page orientation
            // itself.
            DefaultPageSettings.Landscape = (headInfo.Direction == TemplateManager.Direction.Horizontal);
        }

        /// <summary>
        /// Fills the first object with this id that has no value yet; if every object with the id
        /// already holds a value, the call is taken as the start of a new page. Returns false only
        /// when no object has the id. Example: a template with two name fields takes two calls on
        /// page 1; a third call saves page 1, moves to page 2 and fills the first name field there.
        /// </summary>
        public override bool SetPrintData(string id, string value)
        {
            bool ret = true;
            int index = 0;
            FindIDResult drFD = FindIDResult.NoFind;
            PrintPlatform.DrawObjs.DrawObject dr = FindPrintObj(id, ref drFD, ref index);

            switch (drFD)
            {
                case FindIDResult.NoFind:
                    ret = false;
                    break;
                case FindIDResult.FindAndNoSet:
                    dr.SetData(value);
                    break;
                case FindIDResult.FindAndSet:
                    // The page is saved while it still holds its values and modified attributes,
                    // before curPageNum moves on and before RestoreProperty puts the template
                    // attributes back.
                    SavePrintTempFile();
                    curPageNum++;               //保存当前页
                    RestoreProperty();          //恢复当前页中被修改属性的对象
                    hashDroToIndex.Clear();     //清除已经恢复的对象记录
                    // This helper also removes frame lines added by AddCellsLine from the end of
                    // al before resetting the page data and filling the value.
                    InitNextPagePrintObj(id, value);        //储备下一页属性并填充值
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// 带索引填充模板项
        /// </summary>
        /// <param name="groupIndex">模板索引</param>
        /// <param name="id">模板ID</param>
        /// <param name="value">模板填充内容</param>
        /// <returns>成功返回，否则返回false</returns>
        public override bool SetPrintData(int groupIndex, string id, string value)
        {
            // Same page-break rule as the id-only overload, but only objects whose GroupIndex
            // equals groupIndex are matched, both in the search and when the new page is filled.
            bool ret = true;
            int index = 0;
            FindIDResult drFD = FindIDResult.NoFind;
            PrintPlatform.DrawObjs.DrawObject dr = FindPrintObj(groupIndex, id, ref drFD, ref index);

            switch (drFD)
            {
                case FindIDResult.NoFind:
                    ret = false;
                    break;
                case FindIDResult.FindAndNoSet:
                    dr.SetData(value);
                    break;
                case FindIDResult.FindAndSet:
                    SavePrintTempFile();
                    curPageNum++;
                    RestoreProperty();
                    hashDroToIndex.Clear();
                    InitNextPagePrintObj(groupIndex, id, value);
                    break;
                default:
                    break;
            }

            return ret;
        }

        //重新更新数据，直接设值
        public override bool ResetPrintData(int groupIndex, string id, string value)
        {
            // Overwrites the value without any page break: the unset and already-set cases both
            // write into the object FindPrintObj picks, which for the set case is the first object
            // with the id and group on the current page.
            bool ret = true;
            int index = 0;
            PrintPlatform.DrawObjs.DrawObject dr = null;
            FindIDResult drFD = FindIDResult.NoFind;

            dr = FindPrintObj(groupIndex, id, ref drFD, ref index);
            switch (drFD)
            {
                //未找到
                case FindIDResult.NoFind:
                    ret = false;
                    break;
                //找到，未设值
                case FindIDResult.FindAndNoSet:
                    dr.SetData(value);
                    break;
                //找到，已设置
                case FindIDResult.FindAndSet:
                    dr.SetData(value);
                    break;
                default:
                    break;
            }
            return ret;

        }

        /// <summary>
        /// Fills a text object and also overrides its text and font properties. The object's index
        /// from FindPrintObj is passed to ReserveProperty before the overrides are applied, and
        /// RestoreProperty later copies the recorded attributes back onto the object at that index
        /// at the next page break.
        /// </summary>
        public override bool SetExPrintData(string id, string value, TextProperty property, FontProperty font)
        {
            bool ret = true;
            int index = 0;
            FindIDResult drFD = FindIDResult.NoFind;
            PrintPlatform.DrawObjs.DrawObject dr = FindPrintObj(id, ref drFD, ref index);

            // An id with no match yields a null object, which fails this type test and returns
            // false before the switch is reached; an invalid font also returns false before
            // anything is changed.
            if (!(dr is DrawTextRect))
                return false;
            if (!this.FontValid(font))
                return false;

            switch (drFD)
            {
                //未找到
                case FindIDResult.NoFind:
                    ret = false;
                    break;
                //找到，未设值
                case FindIDResult.FindAndNoSet:
                    this.ReserveProperty(dr, index);
                    this.SetTextProperty(dr, property);
                    this.SetFontProperty(dr, font);
                    dr.SetData(value);
                    break;
                //找到，已设置
                case FindIDResult.FindAndSet:
                    SavePrintTempFile();
                    curPageNum++;               //保存当前页
                    RestoreProperty();          //恢复当前页中被修改属性的对象
                    hashDroToIndex.Clear();     //清除已经恢复的对象记录
                    // The restore for the finished page has already run and hashDroToIndex is
                    // empty, so this records the object for the new page. In this case every
                    // object with the id was set, so dr is also the first object with the id, the
                    // one InitNextPagePrintObj fills.
                    this.ReserveProperty(dr, index);
                    this.SetTextProperty(dr, property);
                    this.SetFontProperty(dr, font);
                    InitNextPagePrintObj(id, value);        //储备下一页属性并填充值
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Group-scoped form of the text-and-font overload: matching also requires GroupIndex to
        /// equal groupIndex, and on a page break the new page's value goes to the first object with
        /// both the id and the group.
        /// </summary>
        public override bool SetExPrintData(int groupIndex, string id, string value, TextProperty property, FontProperty font)
        {
            bool ret = true;
            int index = 0;
            FindIDResult drFD = FindIDResult.NoFind;
            PrintPlatform.DrawObjs.DrawObject dr = FindPrintObj(groupIndex, id, ref drFD, ref index);

            if (!(dr is DrawTextRect))
                return false;
            if (!this.FontValid(font))
                return false;

            switch (drFD)
            {
                //未找到
                case FindIDResult.NoFind:
                    ret = false;
                    break;
                //找到，未设值
                case FindIDResult.FindAndNoSet:
                    this.ReserveProperty(dr, index);
                    this.SetTextProperty(dr, property);
                    this.SetFontProperty(dr, font);
                    dr.SetData(value);
                    break;
                //找到，已设置
                case FindIDResult.FindAndSet:
                    SavePrintTempFile();
                    curPageNum++;               //保存当前页
                    RestoreProperty();          //恢复当前页中被修改属性的对象
                    hashDroToIndex.Clear();     //清除已经恢复的对象记录
                    this.ReserveProperty(dr, index);
                    this.SetTextProperty(dr, property);
                    this.SetFontProperty(dr, font);
                    InitNextPagePrintObj(groupIndex, id, value);        //储备下一页属性并填充值
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Text-property-only overload; there is no font check, so the only early failure is a
        /// missing or non-text object.
        /// </summary>
        public override bool SetExPrintData(string id, string value, TextProperty property)
        {
            bool ret = true;
            int index = 0;
            FindIDResult drFD = FindIDResult.NoFind;
            PrintPlatform.DrawObjs.DrawObject dr = FindPrintObj(id, ref drFD, ref index);

            if (!(dr is DrawTextRect))
                return false;

            switch (drFD)
            {
                //未找到
                case FindIDResult.NoFind:
                    ret = false;
                    break;
                //找到，未设值
                case FindIDResult.FindAndNoSet:
                    this.ReserveProperty(dr, index);
                    this.SetTextProperty(dr, property);
                    dr.SetData(value);
                    break;
                //找到，已设置
                case FindIDResult.FindAndSet:
                    SavePrintTempFile();
                    curPageNum++;               //保存当前页
                    RestoreProperty();          //恢复当前页中被修改属性的对象
                    hashDroToIndex.Clear();     //清除已经恢复的对象记录
                    this.ReserveProperty(dr, index);
                    this.SetTextProperty(dr, property);
                    InitNextPagePrintObj(id, value);        //储备下一页属性并填充值
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Group-scoped text-property-only overload, following the same flow as the id-only version
        /// but matching GroupIndex as well.
        /// </summary>
        public override bool SetExPrintData(int groupIndex, string id, string value, TextProperty property)
        {
            bool ret = true;
            int index = 0;
            FindIDResult drFD = FindIDResult.NoFind;
            PrintPlatform.DrawObjs.DrawObject dr = FindPrintObj(groupIndex, id, ref drFD, ref index);

            if (!(dr is DrawTextRect))
                return false;

            switch (drFD)
            {
                //未找到
                case FindIDResult.NoFind:
                    ret = false;
                    break;
                //找到，未设值
                case FindIDResult.FindAndNoSet:
                    this.ReserveProperty(dr, index);
                    this.SetTextProperty(dr, property);
                    dr.SetData(value);
                    break;
                //找到，已设置
                case FindIDResult.FindAndSet:
                    SavePrintTempFile();
                    curPageNum++;               //保存当前页
                    RestoreProperty();          //恢复当前页中被修改属性的对象
                    hashDroToIndex.Clear();     //清除已经恢复的对象记录
                    this.ReserveProperty(dr, index);
                    this.SetTextProperty(dr, property);
                    InitNextPagePrintObj(groupIndex, id, value);        //储备下一页属性并填充值
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Font-only overload: the font is checked with FontValid before anything changes, and only
        /// the font attributes of the object are overridden.
        /// </summary>
        public override bool SetExPrintData(string id, string value, FontProperty font)
        {
            bool ret = true;
            int index = 0;
            FindIDResult drFD = FindIDResult.NoFind;
            PrintPlatform.DrawObjs.DrawObject dr = FindPrintObj(id, ref drFD, ref index);

            if (!(dr is DrawTextRect))
                return false;
            if (!this.FontValid(font))
                return false;

            switch (drFD)
            {
                //未找到
                case FindIDResult.NoFind:
                    ret = false;
                    break;
                //找到，未设值
                case FindIDResult.FindAndNoSet:
                    this.ReserveProperty(dr, index);
                    this.SetFontProperty(dr, font);
                    dr.SetData(value);
                    break;
                //找到，已设置
                case FindIDResult.FindAndSet:
                    SavePrintTempFile();
                    curPageNum++;               //保存当前页
                    RestoreProperty();          //恢复当前页中被修改属性的对象
                    hashDroToIndex.Clear();     //清除已经恢复的对象记录
                    this.ReserveProperty(dr, index);
                    this.SetFontProperty(dr, font);
                    InitNextPagePrintObj(id, value);        //储备下一页属性并填充值
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Group-scoped font-only overload; both the search and the new-page fill require
        /// GroupIndex to match.
        /// </summary>
        public override bool SetExPrintData(int groupIndex, string id, string value, FontProperty font)
        {
            bool ret = true;
            int index = 0;
            FindIDResult drFD = FindIDResult.NoFind;
            PrintPlatform.DrawObjs.DrawObject dr = FindPrintObj(groupIndex, id, ref drFD, ref index);

            if (!(dr is DrawTextRect))
                return false;
            if (!this.FontValid(font))
                return false;

            switch (drFD)
            {
                //未找到
                case FindIDResult.NoFind:
                    ret = false;
                    break;
                //找到，未设值
                case FindIDResult.FindAndNoSet:
                    this.ReserveProperty(dr, index);
                    this.SetFontProperty(dr, font);
                    dr.SetData(value);
                    break;
                //找到，已设置
                case FindIDResult.FindAndSet:
                    SavePrintTempFile();
                    curPageNum++;               //保存当前页
                    RestoreProperty();          //恢复当前页中被修改属性的对象
                    hashDroToIndex.Clear();     //清除已经恢复的对象记录
                    this.ReserveProperty(dr, index);
                    this.SetFontProperty(dr, font);
                    InitNextPagePrintObj(groupIndex, id, value);        //储备下一页属性并填充值
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// 设置表头内容
        /// 
        /// 该方法只能用于每个页面只有一个表格的报表，
        /// 给多个表格的报表赋值请使用SetTableHeaderData(string printId,int index,TableRowData headerRowData)方法
        /// </summary>
        public override bool SetTableHeaderData(Type tableType, TableRowData headerRowData)
        {
            // Looks the table up by its type; a missing table returns false, otherwise
            // FillHeaderRowData's own result is returned.
            TableBase lineTemplate = FindTable(tableType);
            if (lineTemplate == null)
                return false;

            return lineTemplate.FillHeaderRowData(headerRowData);
        }

        /// <summary>
        /// 设置表头内容
        /// </summary>
        public override bool SetTableHeaderData(string printId, int index, TableRowData headerRowData)
        {
            // Lookup by print id and index lets a page with several tables address each one
            // separately.
            TableBase TableDraw = FindTable(printId, index);
            if (TableDraw == null)
                return false;

            return TableDraw.FillHeaderRowData(headerRowData);
        }

        /// <summary>
        /// 设置表格组合列的名称
        /// </summary>
        public override bool SetTableCategoryNames(string printId, int index, List<string> categoryNames)
        {
            TableBase TableDraw = FindTable(printId, index);
            if (TableDraw == null)
                return false;

            return TableDraw.FillCategoryNames(categoryNames);
        }

        /// <summary>
        /// 添加一条记录
        /// 
        /// 该方法只能用于每个页面只有一个表格的报表，
        /// 给多个表格的报表赋值请使用AddTableRowData(string printId,int index,TableRowData rowData)方法
        /// </summary>
        public override bool AddTableRowData(Type tableType, TableRowData rowData)
        {
            // A null from FindTable is passed on and turned into false by the protected overload.
            TableBase TableDraw = FindTable(tableType);
            return this.AddTableRowData(TableDraw, rowData);
        }

        /// <summary>
        /// 添加一条记录
        /// </summary>
        public override bool AddTableRowData(string printId, int index, TableRowData rowData)
        {
            TableBase TableDraw = FindTable(printId, index);
            return this.AddTableRowData(TableDraw, rowData);
        }

        /// <summary>
        /// 添加一条记录
        /// </summary>
        protected bool AddTableRowData(TableBase table, TableRowData rowData)
        {
            if (table == null)
                return false;

            // A table that already holds data on this page makes the page be saved and reset
            // first, so a second call for the same table moves to a new page before the row is
            // filled.
            if (!table.HasSetPrintData)
                return table.FillRowData(rowData);

            SaveAndCleanCurrentPage();
            return table.FillRowData(rowData);
        }

        /// <summary>
        /// 通过表的模板计算通过计算出打印出指定行指定列数据需要的总的页数。
        /// </summary>
        /// <param name="Filename">模板文件名</param>
        /// <param name="tableRows">表的数据行</param>
        /// <param name="tableCols">表总的列数</param>
        /// <param name="isRowHeadRepeat">是否重复打印表头</param>
        /// <param name="isColHeadRepeat">表格分列时是否重复打印列头</param>
        /// <param name="colsHeadRepeat">分列时重复打印的列</param>
        /// <returns>成功返回需要总的页数。失败返回0</returns>
        public int GetTotalPagesNumForPrintTable(string Filename, int tableRows, int tableCols, bool isRowHeadRepeat, bool isColHeadRepeat, int colsHeadRepeat)
        {
            // Works from the template file only, not from data already filled: the table property
            // object gives the table height, its statistics cells give the cell height and the
            // column count, and the row page count is multiplied by the column page count. Returns
            // 0 for an empty file name, an unreadable template, non-positive rows or columns, or a
            // negative repeat-column count.
            if (string.IsNullOrEmpty(Filename))
                return 0;

            TemplateReader reader = new TemplateReader();
            ArrayList objs = reader.Read(Filename);

            // 返回读取状态
            if (objs == null)
                return 0;

            if (tableRows < 1 || tableCols < 1 || colsHeadRepeat < 0)
                return 0;

            int dataFirstPageCanPrintRow = 0;//第一页可以打印的数据的行数 （页眉，页脚，表头固定，对于分行打印的PB报表有效）
            int tableColAll = 0;//表格总的列数
            int curRowNum = 0;
            // Only the first DrawTableProperty whose PrintID is PRINTID_TABLE_PROPERTY is used;
            // the loop breaks right after it.
            for (int loop = 0; loop < objs.Count; loop++)
            {
                if (objs[loop] is DrawTableProperty)
                {
                    DrawTableProperty tablePropObj = objs[loop] as DrawTableProperty;

                    if (tablePropObj.PrintID != "PRINTID_TABLE_PROPERTY")
                        continue;

                    //第一页可以打印的数据的行数=表格高度/单元格高度（行数）
                    int tableHeight = tablePropObj.Height();

                    // The first statistics cell with a non-zero height sets the cell height; every
                    // statistics cell adds one to the column count.
                    bool isDealSingleCellheight = false;
                    foreach (DrawObject drObj in tablePropObj.subObjs)
                    {
                        if (drObj.PrintID.Contains("PRINTID_STAT_STATIS") && isDealSingleCellheight == false)
                        {
                            int singleCellHeight = drObj.Height();
                            int curRowNumTemp = drObj.TopY() - tablePropObj.ScrPoint.Y;
                            if (singleCellHeight != 0)
                            {
                                isDealSingleCellheight = true;

                                // Example: table height 300 and cell height 20 give 15 rows; a
                                // first cell 40 below the table top gives curRowNum 2, so the
                                // first page holds 13 data rows.
                                dataFirstPageCanPrintRow = tableHeight / singleCellHeight;

                                curRowNum = curRowNumTemp / singleCellHeight;
                            }
                        }

                        if (drObj.PrintID.Contains("PRINTID_STAT_STATIS"))
                            tableColAll++;
                    }

                    break;
                }
            }

            int TotalRowPages = 0;//数据行方向的总的打印数
            int TotalColumnPages = 0;//数据列方向的总的打印数

            // Rows left for data on the first page once the rows above the first cell are taken
            // off.
            int dataPageCanPrintRow = dataFirstPageCanPrintRow - curRowNum;//当行打印每页单元格能够打印的行数

            #region 计算打印表格时总的数据页打印数
            // If no table was found or the cells fill the whole height, this is 0 or less and
            // TotalRowPages stays 0, so the result is 0.
            if (dataPageCanPrintRow > 0)
            {
                if (isRowHeadRepeat == true)
                {
                    // With the head repeated, every page holds dataPageCanPrintRow rows: 40 rows
                    // at 13 per page give 3 full pages plus 1, so 4.
                    TotalRowPages = tableRows % dataPageCanPrintRow == 0 ? tableRows / dataPageCanPrintRow : tableRows / dataPageCanPrintRow + 1;
                }
                else
                {
                    if (tableRows <= dataPageCanPrintRow)
                        TotalRowPages = 1;
                    else
                    {
                        // Without repetition, later pages use the full table height: 40 rows, 13
                        // on the first page and 27 left at 15 per page give 2 more, so 3 in all.
                        int rowsAfterFirstPage = tableRows - dataPageCanPrintRow;
                        int laterPages = rowsAfterFirstPage % dataFirstPageCanPrintRow == 0 ? rowsAfterFirstPage / dataFirstPageCanPrintRow : rowsAfterFirstPage / dataFirstPageCanPrintRow + 1;
                        TotalRowPages = 1 + laterPages;
                    }
                }
            }

            // Column pages need more template columns than repeated columns; otherwise
            // TotalColumnPages stays 0 and so does the result.
            if (tableCols > 0 && tableColAll > colsHeadRepeat)
            {
                if (isColHeadRepeat)
                {
                    // Each page shows tableColAll - colsHeadRepeat new columns: 8 template columns
                    // with 2 repeated give 6 per page, so 20 columns need 4 pages.
                    if (tableCols % (tableColAll - colsHeadRepeat) == 0)
                        TotalColumnPages = tableCols / (tableColAll - colsHeadRepeat);
                    else
                        TotalColumnPages = tableCols / (tableColAll - colsHeadRepeat) + 1;
                }
                else
                {
                    // Without repeated columns the first page takes tableColAll - colsHeadRepeat
                    // columns and later pages all tableColAll: 20 columns, 6 on the first page and
                    // 14 left at 8 give 2 more, so 3.
                    int tempColsSingle = tableColAll - colsHeadRepeat;
                    int tempColsAll = tableCols - tempColsSingle;
                    int tempPage = tempColsAll <= 0 ? 0 : (tempColsAll % tableColAll == 0 ? tempColsAll / tableColAll : tempColsAll / tableColAll + 1);

                    TotalColumnPages = tempPage + 1;
                }
            }
            #endregion

            // Every row page is printed once for each column page.
            return TotalRowPages * TotalColumnPages;
        }
        /// <summary>
        /// 开始打印
        /// </summary>
        /// <param name="copies">打印份数</param>
        /// <returns>成功返回true，否则返回false</returns>
        public override bool StartPrint(int copies)
        {
            // Copies are produced inside OnPrintPage by replaying the saved pages totalCopys
            // times, so both counters are reset before printing starts.
            totalCopys = copies;
            printCopys = 0;
            bool returnVal=true;
            try
            {
                // The last page is still only in memory: table templates lay out all cells and
                // save every page through FillTableData, other templates save the current page as
                // it stands.
                if (hasTableCtrl)
                {
                    this.FillTableData();
                }
                else
                {
                    this.SavePrintTempFile();
                }

                // Print raises the page events that end in OnPrintPage; an exception from flushing
                // or printing is logged and reported as false.
                this.Print();
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
                returnVal=false;
            }

            return returnVal;
           
        }

        /// <summary>
        /// 开始预览
        /// </summary>
        /// <param name="owner">预览窗口的父窗体</param>
        /// <returns>成功返回true，否则返回false</returns>
        public override bool StartPreview(Form owner)
        {
            // Preview always shows a single copy.
            totalCopys = 1;
            printCopys = 0;

            bool returnVal = true;

            using (System.Windows.Forms.PrintPreviewDialog dlg = new PrintPreviewDialog())
            {
                if (owner != null && !owner.IsDisposed)
                    dlg.Owner = owner;
                dlg.ClientSize = new System.Drawing.Size(400, 300);
                dlg.Location = new System.Drawing.Point(29, 29);
                dlg.Name = "PrintPreview";
                dlg.MinimumSize = new System.Drawing.Size(375, 250);
                dlg.MinimizeBox = true;
                dlg.UseAntiAlias = true;
                dlg.WindowState = System.Windows.Forms.FormWindowState.Maximized;

                // The dialog renders this document, so OnPrintPage reads the same temp files as a
                // real print does.
                dlg.Document = this;

                // Flushes the last page exactly as StartPrint does, before the dialog asks for
                // pages.
                if (hasTableCtrl)
                {
                    this.FillTableData();
                }
                else
                {
                    this.SavePrintTempFile();
                }

                string oname = DocumentName;
                PrintController controller = PrintController;
                // DocumentName holds the last page number while the dialog is open. The old name
                // is put back afterwards, also when ShowDialog throws, since the exception is
                // caught; so is the print controller the preview put in for its own pages.
                DocumentName = curPageNum.ToString();

                try
                {
                    // Only exceptions from showing the dialog are caught here; an exception while
                    // flushing the pages above reaches the caller.
                    dlg.ShowDialog();
                }
                catch (Exception e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    returnVal=false;
                }

                DocumentName = oname;
                PrintController = controller;
             }

            return returnVal;
        }

        /// <summary>
        /// 读取下一模板
        /// </summary>
        /// <param name="name">模板文件名</param>
        /// <param name="pageSeries">是否连续页码</param>
        /// <returns>读取成功返回true</returns>
        public override bool ReadNextTemplate(string name, bool pageSeries)
        {
            // Flushes the current template's pages before the next template is loaded.
            if (hasTableCtrl)
            {
                this.FillTableData();
            }
            else
            {
                this.SavePrintTempFile();
            }

            // Counters are kept aside because ReadTemplate may reset them; putting them back
            // afterwards makes the next template's pages continue the same job.
            int curTotalPageNum = this.curPageNum;
            int preTotalPageNum = this.preTotalPageNum;
            int oldPrintPageNum = printPageNum;

            // Without continuous numbering the current last page is stored as a section end;
            // GetPiecesPage later numbers pages from 1 again after each such boundary.
            if (!pageSeries)
                pages.Add(curTotalPageNum);

            //读取下一模版（保留的页码数）
            bool ret = ReadTemplate(name);

            // The next template starts on the page after the last saved one: if the flushed
            // template ended on page 3, curPageNum becomes 4.
            this.curPageNum = curTotalPageNum + 1;
            this.preTotalPageNum = preTotalPageNum;
            this.printPageNum = oldPrintPageNum;

            return ret;
        }

        #endregion
        #region OPrivate

        /// <summary>
        /// 设置一页两份
        /// </summary>
        /// <param name="value">是否一页两份</param>
        public override void SetOnePageTwoReport(bool value)
        {
            // Init reads this flag and may clear it, so a value set after Init does not change the
            // paper chosen there.
            pageTwoReport = value;
        }

        //重写OnPrintPage方法，实现保存到printPage的模板文件的可打印对象的绘图
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // Prints one saved page per call, two in one-page-two mode, by reading its XML file,
            // and uses HasMorePages to tell the framework whether another page or copy follows;
            // printPageNum is the page file to read next.
            TemplateReader reader = new TemplateReader();
            // Page files are named by page number, so page 3 is read from 3.xml in printTempPath.
            string fileName = printTempPath + "\\" + printPageNum.ToString() + ".xml";

            ArrayList objs = reader.Read(fileName);

            // Default numbering is job-wide; GetPiecesPage narrows it to the page's section when
            // section boundaries exist.
            int curNum = printPageNum;
            int totalNum = this.curPageNum;

            //获取份页
            GetPiecesPage(ref curNum, ref totalNum);

            //物理偏移矫正值
            int leftSurplus = 0;
            int topSurplus = 0;

            // When the origin is the page edge and the hard margin is to be removed, objects are
            // shifted back by the printer's hard margin.
            if (OriginAtMargins == false && IsRemovePrintHardMargin == true)
            {
                // HardMarginX is in hundredths of an inch; multiplying by 25.4 / 100 gives
                // millimetres, e.g. 25 gives 6.35, truncated to 6.
                leftSurplus = (int)(e.PageSettings.HardMarginX * 25.4 / 100);//计为毫米
                topSurplus = (int)(e.PageSettings.HardMarginY * 25.4 / 100);//计为毫米
            }

            // When Read returns null nothing is drawn and HasMorePages keeps its default false,
            // which ends the job.
            if (objs != null)
            {
                //对象的物理坐标是用象素表示的，一个象素的大小与分辨率相关，如果图形设备的分辨率为180DPI，一个象素的大小就是1/180英寸。
                e.Graphics.PageUnit = GraphicsUnit.Pixel;

                for (int i = 0; i < objs.Count; i++)
                {
                    if (objs[i] is DrawObject)
                    {
                        DrawObject obj = objs[i] as DrawObject;
                        // Each object receives the section page number and page count before it is
                        // moved by the offsets and drawn.
                        SetPageData(obj, curNum, totalNum);
                        obj.Move((offsetX - leftSurplus), (offsetY - topSurplus));
                        obj.Print(e.Graphics);
                    }
                }

                //添加报表对象并打印出来
                //页码在打印出来之后加1
                if (MeetOnePageTwoReport() && printPageNum < curPageNum)
                {
                    
                    // The second half of the sheet takes the next saved page: its section numbers
                    // are recomputed and its objects are drawn shifted down by half the template
                    // paper height, without the hard-margin correction.
                    printPageNum++;
                    GetPiecesPage(ref curNum, ref totalNum);
                    fileName = printTempPath + "\\" + printPageNum.ToString() + ".xml";
                    objs = reader.Read(fileName);
                    if (objs != null)
                    {
                        for (int i = 0; i < objs.Count; i++)
                        {
                            if (objs[i] is DrawObject)
                            {
                                DrawObject obj = objs[i] as DrawObject;
                                SetPageData(obj, curNum, totalNum);
                                obj.Move((offsetX), (headInfo.PaperSize.Height / 2+offsetY));
                                obj.Print(e.Graphics);
                               
                             }
                        }
                       
                    }
                }

                //清空打印对象
                DisposeDrawObject(objs);
                objs.Clear();
                objs = null;

                // In one-page-two mode printPageNum was already advanced once above, so each sheet
                // consumes two page files.
                if (printPageNum < curPageNum)
                {
                    printPageNum++;
                    e.HasMorePages = true;
                }
                else
                {
                    printCopys++;
                    // The next copy starts again from the first page after preTotalPageNum.
                    printPageNum = preTotalPageNum + 1;

                    if (printCopys < totalCopys)
                    {
                        e.HasMorePages = true;
                    }
                    else
                    {
                        // After the last copy the section list is emptied, so a later print or
                        // preview rebuilds it in GetPiecesPage.
                        e.HasMorePages = false;
                        //清空段页
                        pages.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// 根据id查找最合适的打印对象
        /// 
        /// </summary>
        /// <param name="id">打印对象的ID</param>
        /// <param name="result">未查找，查找到并已设值，查找到并未设值</param>
        /// <param name="index">已经找到打印对象在数组中的位置</param>
        /// <returns>返回综合查找结果，返回未设置的打印对象，优先级最高；如果打印对象列表中有多个需复位并未设值打印对象，
        /// 返回第一个找到的；如果打印对象列表中没有找到未设置打印对象，则返回第一个呗设置打印对象。</returns>
        protected override PrintPlatform.DrawObjs.DrawObject FindPrintObj(string id, ref FindIDResult result, ref int index)
        {
            // Scans al in order: the first object with the id that has no value wins at once,
            // while set matches before it only remember the first one and its index. So the result
            // is FindAndNoSet if any match is unset, FindAndSet if every match is set, and NoFind
            // with a null return and index 0 otherwise. Example: matches at 4 (set) and 9 (unset)
            // return object 9 with index 9.
            index = 0;
            result = FindIDResult.NoFind;
            PrintPlatform.DrawObjs.DrawObject drNFind = null;//查找到但未设值的序列
            PrintPlatform.DrawObjs.DrawObject drHadFind = null;

            for (int i = 0; i < al.Count; i++)
            {
                PrintPlatform.DrawObjs.DrawObject drTemp = al[i] as PrintPlatform.DrawObjs.DrawObject;

                if (drTemp.PrintID == id)
                {
                    if (drTemp.HasSetData())
                    {
                        result = FindIDResult.FindAndSet;

                        if (drHadFind == null)
                        {
                            drHadFind = drTemp;
                            index = i;
                        }
                    }
                    else
                    {
                        result = FindIDResult.FindAndNoSet;
                        drNFind = drTemp;
                        index = i;
                        break;
                    }
                }
            }

            // Reaching here with FindAndSet means no unset match exists, so the first set match is
            // returned together with the index kept from it.
            if (result == FindIDResult.FindAndSet)
                drNFind = drHadFind;

            return drNFind;
        }

        /// <summary>
        /// 带索引查找模板项
        /// </summary>
        /// <param name="groupIndex">模板索引</param>
        /// <param name="id">模板ID</param>
        /// <param name="result">未查找 查找到并已设值 查找到并未设值</param>
        /// <param name="index">已经找到打印对象在数组中的位置</param>
        /// <returns>返回综合查找结果</returns>
        protected override PrintPlatform.DrawObjs.DrawObject FindPrintObj(int groupIndex, string id, ref FindIDResult result, ref int index)
        {
            // Same search as the id-only overload, but GroupIndex must match as well, so objects
            // with the same id in other groups are ignored.
            index = 0;
            result = FindIDResult.NoFind;
            PrintPlatform.DrawObjs.DrawObject drNFind = null;//查找到但未设值的序列
            PrintPlatform.DrawObjs.DrawObject drHadFind = null;

            for (int i = 0; i < al.Count; i++)
            {
                PrintPlatform.DrawObjs.DrawObject drTemp = al[i] as PrintPlatform.DrawObjs.DrawObject;

                if (drTemp.PrintID == id
                    && drTemp.GroupIndex == groupIndex)
                {
                    if (drTemp.HasSetData())
                    {
                        result = FindIDResult.FindAndSet;

                        if (drHadFind == null)
                        {
                            drHadFind = drTemp;
                            index = i;
                        }
                    }
                    else
                    {
                        result = FindIDResult.FindAndNoSet;
                        drNFind = drTemp;
                        index = i;
                        break;
                    }
                }
            }

            if (result == FindIDResult.FindAndSet)
                drNFind = drHadFind;

            return drNFind;
        }

        /// <summary>
        /// Replaces the separate borders of a run of same-id text cells with one shared frame: the
        /// start-th to end-th objects with this id, counted from 1 in al order, that draw their own
        /// border have their four corners collected and their border flag cleared, after being
        /// recorded with ReserveProperty. The points go to AddTableHeadLine, and its returned count
        /// is added to cellsFrameLines so a page break can remove that many objects from the end of
        /// al.
        /// </summary>
        public override void AddCellsLine(string id, int start, int end)
        {
            List<System.Drawing.Point> headPoint = new List<Point>();

            int index = 0;
            for (int i = 0; i < al.Count; i++)
            {
                PrintPlatform.DrawObjs.DrawObject drTemp = al[i] as PrintPlatform.DrawObjs.DrawObject;

                if (drTemp.PrintID == id)
                {
                    index++;
                    // Counting stops once past end; with start 2 and end 3 only the second and
                    // third cells with the id are touched.
                    if (index > end)
                        break;

                    if (index >= start && index <= end)
                    {
                        DrawTextRect dr = drTemp as DrawTextRect;

                        if (dr != null && dr.IsPrintBorderLine)
                        {
                            headPoint.Add(new System.Drawing.Point(dr.LeftX(), dr.TopY()));
                            headPoint.Add(new System.Drawing.Point(dr.LeftX(), dr.BottomY()));
                            headPoint.Add(new System.Drawing.Point(dr.RightX(), dr.TopY()));
                            headPoint.Add(new System.Drawing.Point(dr.RightX(), dr.BottomY()));
                            this.ReserveProperty(dr, i);
                            dr.IsPrintBorderLine = false;
                        }
                    }
                }
            }

            int headPointCount = headPoint.Count;
            if (headPointCount > 0)
            {
                //偏移两个像素，防止重影
                Point lastPoint = headPoint[headPointCount - 1];
                // Only one such extra point is appended for the whole run, after the last cell's
                // bottom-right corner.
                Point shiftedPoint = new Point(lastPoint.X, headPoint[headPointCount - 1].Y);
                shiftedPoint.X += 2;
                shiftedPoint.Y += 2;
                headPoint.Add(shiftedPoint);

                // Adding lets several calls on one page accumulate; the page-break helpers taking
                // an id remove them all and reset the count.
                cellsFrameLines += AddTableHeadLine(headPoint);
            }
        }

        /// <summary>
        /// Starts the next page for a value that triggered a page break: frame lines from
        /// AddCellsLine, which sit at the end of al, are removed first, then the page data is reset
        /// and the value goes into the first object with the id.
        /// </summary>
        private void InitNextPagePrintObj(string id, string value)
        {
            if (cellsFrameLines > 0)
            {
                // Removes exactly the count recorded by AddCellsLine from the tail of al, so those
                // lines must still be the last objects in al at this point.
                al.RemoveRange(this.al.Count - cellsFrameLines, cellsFrameLines);
                cellsFrameLines = 0;
            }

            this.InitNextPagePrintObj();

            for (int i = 0; i < al.Count; i++)
            {
                DrawObject dr = al[i] as DrawObject;

                if (dr != null && dr.PrintID == id)
                {
                    dr.SetData(value);
                    break;
                }
            }
        }

        /// <summary>
        /// Group-scoped version: the value goes into the first object matching both the id and
        /// groupIndex.
        /// </summary>
        private void InitNextPagePrintObj(int groupIndex, string id, string value)
        {
            if (cellsFrameLines > 0)
            {
                al.RemoveRange(this.al.Count - cellsFrameLines, cellsFrameLines);
                cellsFrameLines = 0;
            }

            this.InitNextPagePrintObj();

            for (int i = 0; i < al.Count; i++)
            {
                DrawObject dr = al[i] as DrawObject;

                if (dr != null
                    && dr.PrintID == id
                    && dr.GroupIndex == groupIndex)
                {
                    dr.SetData(value);
                    break;
                }
            }
        }

        /// <summary>
        /// 初始化下一页
        /// </summary>
        private void InitNextPagePrintObj()
        {
            // Each object is handled on its own: with EveryPagePrint off it is hidden from later
            // pages and nothing here makes it visible again, and with PageRepeatPrint off its
            // value is cleared so the next page starts empty, while repeat-print objects carry
            // their value over.
            for (int i = 0; i < al.Count; i++)
            {
                DrawObject dr = al[i] as DrawObject;

                if (dr != null)
                {
                    //非逐页打印对象不打印
                    if (dr.EveryPagePrint == false)
                        dr.IsPrint = false;

                    //清除本页内容，让下一页没数据//除了重复打印的不恢复外，其他都可恢复
                    if (dr.PageRepeatPrint == false)
                        dr.ClearSetData();
                }
            }
        }

        /// <summary>
        /// 设置纸张
        /// </summary>
        /// <param name="w">纸宽(单位毫米)</param>
        /// <param name="h">纸高(单位毫米)</param>
        /// <param name="dire">垂直或者横向</param>
        private void SetPaper(int w, int h, TemplateManager.Direction dire)
        {
            // Keeping the origin off the margins is the condition under which OnPrintPage
            // subtracts the hard margin.
            OriginAtMargins = false;

            // Millimetres to hundredths of an inch, rounded to nearest: 3.937 per millimetre plus
            // 500 before the division. A4 210 x 297 gives 827 x 1169.
            int W = (3937 * w + 500) / 1000;
            int H = (3937 * h + 500) / 1000;

            // A height of 139 mm uses 550 instead of the computed 547.
            if (h == 139)//b5
                H = 550;

            bool isDef = false;

            // A printer reporting no paper sizes keeps its current default paper.
            int count = this.PrinterSettings.PaperSizes.Count;
            if (count < 1)
                return;

            System.Drawing.Printing.PaperSize[] ps = new PaperSize[count];
            ((System.Collections.ICollection)this.PrinterSettings.PaperSizes).CopyTo(ps, 0);

            PaperSize psTemp;
            for (int i = 0; i < count; i++)
            {
                psTemp = ps[i];
                // Either orientation matches, so a horizontal template still finds a portrait
                // entry; IsEquals does each comparison.
                if (((IsEquals(psTemp.Height, H) && IsEquals(psTemp.Width, W)) || (IsEquals(psTemp.Height, W) && IsEquals(psTemp.Width, H))))
                {
                    this.DefaultPageSettings.PaperSize = psTemp;
                    isDef = true;
                    break;
                }

            }

            // With no match, a custom size is set, with width and height swapped for horizontal
            // templates and a name stating the size in millimetres.
            if (isDef == false)
            {
                //不够准确，还是先添加用本地的纸张大小
                string name;
                PaperSize psCur;

                if (dire == TemplateManager.Direction.Horizontal)
                {
                    name = string.Format("Custom size({0} * {1} mm)", h.ToString(), w.ToString());
                    psCur = new PaperSize(name, H, W);
                }
                else
                {
                    name = string.Format("Custom size({0} * {1} mm)", w.ToString(), h.ToString());
                    psCur = new PaperSize(name, W, H);
                }

                this.DefaultPageSettings.PaperSize = psCur;
            }
        }

        /// <summary>
        /// 恢复当前页中被修改属性的对象
        /// </summary>
        protected void RestoreProperty()
        {
            // Each entry maps a position in al to a stored DrawObject whose attributes are copied
            // back onto the object now at that position, except page-repeat objects, which keep
            // their changed look on the next page. The positions must still refer to the same
            // objects, so al must not be reordered between recording and restoring.
            foreach (System.Collections.DictionaryEntry entry in hashDroToIndex)
            {
                DrawObject drInFile = entry.Value as DrawObject;
                int index = (int)entry.Key;
                DrawObject drInMemory = al[index] as DrawObject;

                if (drInMemory.PageRepeatPrint == false)
                    drInMemory.CopyAttribute(drInFile);
            }
        }

        //打印行（startColumn起始列,row行数,column列数）
        protected int AddPrintTableLine(int startColumn, int row, int column)
        {
            // Appends the grid for one page of table data to al and returns how many lines it
            // added, so the caller can remove them after saving; returns 0 without a table
            // property object or when its border is off. It adds row + 1 horizontal lines, one
            // left edge and one line per column: row 3 and column 4 give 4 + 1 + 4 = 9.
            if (this.tableCtrlInfo.drPropTable == null)
                return  0;
            if (!tableCtrlInfo.drPropTable.IsPrintBorderLine)
                return 0;

            int lines = 0;//总的记录
            int x1 = 0, x2 = 0;//表格横坐标
            int y1 = 0;//表格纵坐标
            int y = 0, endy = 0;//表格纵坐标
            int h = 0;//高度

            // Geometry comes from the template cells: top and left of the start column, one cell
            // height per row, and the right edge of the last column, startColumn + column - 1, as
            // the end x of the horizontal lines.
            x1 = this.tableCtrlInfo.drawCells[startColumn].LeftX();
            y1 = this.tableCtrlInfo.drawCells[startColumn].TopY();
            y = y1;
            h = this.tableCtrlInfo.drawCells[startColumn].Height();
            x2 = this.tableCtrlInfo.drawCells[startColumn].LeftX();
            endy = this.tableCtrlInfo.drawCells[column - 1 + startColumn].RightX();

            //表格横线
            for (int i = 0; i < row + 1; i++)
            {
                y = y1 + i * h;
                this.al.Add(new DrawLine(x2, y, endy, y));
                // 行计数
                lines++;
            }

            //表格竖线
            y = this.tableCtrlInfo.drawCells[startColumn].TopY();
            int table_end_y = y + row * h;

            //刚开始位置的竖线
            this.al.Add(new DrawLine(x2, y, x2, table_end_y));
            // 行计数
            lines++;
            //所有竖线
            for (int i = startColumn; i < column + startColumn; i++)
            {
                // Vertical lines follow the summed cell widths from the left edge, e.g. widths 50
                // and 60 place lines at x + 50 and x + 110.
                x2 += this.tableCtrlInfo.drawCells[i].Width();
                this.al.Add(new DrawLine(x2, y, x2, table_end_y));

                // 行计数
                lines++;
            }

            return lines;
        }

        /// <summary>
        /// Used when a table template has no cell values: prints only the header texts, spread over
        /// as many pages as the header slots need, saving each page and then removing what it
        /// added. With no header texts, or when every header slot is a repeated one, the current
        /// page is just saved.
        /// </summary>
        private void OnlyPrintTableHead()
        {
            if (tableHead.Count == 0)
            {
                SavePrintTempFile();
                return;
            }

            int singleHeadCount = tableCtrlInfo.drawHead.Count;
            if (singleHeadCount - tableCtrlInfo.repeatHead == 0)
            {
                SavePrintTempFile();
                return;
            }

            int totalPage = 0;

            // Later pages hold only the slots not reserved for repeated, blank or tail headers.
            int tableHeadDrCount = tableCtrlInfo.drawHead.Count - tableCtrlInfo.repeatHead - tableCtrlInfo.blankHead - tableCtrlInfo.tailHead;
            int headDataCount = this.tableHead.Count;

            if (headDataCount - singleHeadCount <= 0)
            {
                totalPage = 1;
            }
            else
            {
                // Counts headers beyond the first page, since (single - tail) + tail is single.
                // Example: 10 slots with 2 repeated and 1 tail leave 7 per later page; 25 headers
                // leave 15, 2 full pages plus 1, so 4 pages.
                int surplus = headDataCount - (singleHeadCount - tableCtrlInfo.tailHead) - tableCtrlInfo.tailHead;
                int base_pages = surplus / tableHeadDrCount;

                if (surplus % tableHeadDrCount == 0)
                    totalPage = 1 + base_pages;
                else
                    totalPage = 1 + base_pages + 1;
            }

            int spaceWidth = 0;
            int moveSpace = 0;
            int sum = 0;
            for (int i = 0; i < totalPage; i++)
            {
                int maxX = 0;
                int startColumn = 0;

                //最后一组表头
                if (i == totalPage - 1)
                {
                    // The last page may use the tail slots and shifts them left by
                    // GetMoveOnlyHead; other pages stop before the tail slots.
                    startColumn = singleHeadCount;
                    moveSpace = GetMoveOnlyHead(totalPage);
                }
                else
                    startColumn = singleHeadCount - tableCtrlInfo.tailHead;

                // The right edge of the last slot allowed on this page bounds which slots
                // SetTableHead fills.
                maxX = tableCtrlInfo.drawHead[startColumn - 1].RightX();
                spaceWidth = SetTableHead(0, i, maxX, moveSpace);

                //添加表头的边框
                int lines = AddPrintLineOnlyHead(i);
                // sum counts the header frame lines from SetTableHead plus the bottom line, the
                // last objects appended to al, which are removed after saving.
                sum = spaceWidth + lines;

                this.SavePrintTempFile();
                curPageNum++;               //保存当前页

                //清除已打印内容
                al.RemoveRange(this.al.Count - sum, sum);
                InitNextPagePrintObj();     //初始化打印对象
            }

            // The loop advanced curPageNum once past the last saved page; stepping back leaves it
            // on the last page file, which OnPrintPage treats as the end of the job.
            curPageNum--;
        }

        /// <summary>
        /// 按行打印填充数据
        /// </summary>
        private void FillTableData()
        {
            // Lays out all table cell values over a grid of row pages and column pages and saves
            // each page: GetPageRowColumn gives the counts, each page clones the template cells
            // for rows after the first, fills values by data position, adds grid and header lines,
            // saves, then undoes its changes so the next page starts from the template. Without
            // any cell values only the header is printed.
            if (hashPosToValue.Count == 0)
            {
                OnlyPrintTableHead();
                return;
            }

            //总页数
            int pageRow = 0, pageColumn = 0;

            GetPageRowColumn(ref pageRow, ref pageColumn);

            int table_lines = 0;        //表格线的个数
            int table_head_lines = 0;   //表头线的个数

            int table_cur_lines = 0;    //实际打印表格行数
            int table_cur_column = 0;   //实际打印表格列数
            int colStartPos = 0;        //从那一列开始打印

            //表头
            int table_cur_headlines = 0;
            int table_cur_head_column = 0;

            DrawObject drR = null;

            ArrayList repeatRecords = new ArrayList();//重复打印记录表

            // In repeat mode the first repeatCell cells of the first row are marked page-repeat,
            // so InitNextPagePrintObj keeps their values and they appear again on later column
            // pages.
            if(tableCtrlInfo.repeatHead!=0&&tableCtrlInfo.repeatCell!=0)
            {
                for (int i = 0; i < tableCtrlInfo.repeatCell; i++)
                {
                    if (i >= rowCell.Count)
                        break;

                    rowCell[i].PageRepeatPrint = true;
                }
            }

            List<int> moveRecords = new List<int>();        //移动记录表
            for (int i = 0; i < pageRow; i++)//行页数循环
            {
                // Repeated cells of rows below the first are gathered anew on the first column
                // page of each row page.
                repeatRecords.Clear();

                //获取单元格数;
                int tblRow = (i == 0 ? tableCtrlInfo.row : (tableCtrlInfo.row + tableCtrlInfo.addRow));
                // MoveCells shifts the template cells up into that header space; once they are
                // there it moves them by zero.
                if (i > 0)
                    MoveCells();

                for (int j = 0; j < pageColumn; j++)//列页数循环//开始
                {
                    //每页置0
                    table_cur_headlines = 0;
                    table_lines = 0;
                    table_cur_lines = 0;
                    table_cur_column = 0;
                    table_head_lines = 0;
                    table_cur_head_column = 0;

                    colStartPos = GetStartColumn(j);

                    // Tail cells are kept for the last column page; other pages stop before them.
                    int endColumn = j == pageColumn - 1 ? tableCtrlInfo.column : (tableCtrlInfo.column - tableCtrlInfo.tailCell);

                    // On the last column page empty slots are skipped, and moveSpace is the
                    // distance the printed cells are shifted left to close that gap.
                    int spaceColumn = GetSpaceColumn(j, pageColumn, colStartPos);

                    int moveSpace = GetMoveSpace(colStartPos, spaceColumn);

                    moveRecords.Clear();

                    for (int row = 0; row < tblRow; row++)//实际打印的行 
                    {
                        for (int j_temp = 0; (j_temp + colStartPos + spaceColumn) < endColumn; j_temp++)//实际打印的列
                        {
                            // Data column index: page 0 takes j_temp, later pages add what earlier
                            // pages covered. Example: column 8, tailCell 1, colStartPos 2: page 0
                            // covers 7 columns and later pages 5 each, so column page 2 starts at
                            // data column 5 + 7 = 12.
                            int rows = j == 0 ? 0 : (tableCtrlInfo.column - colStartPos - tableCtrlInfo.tailCell) * (j - 1) + tableCtrlInfo.column - tableCtrlInfo.tailCell;
                            rows += j_temp;

                            // Data row index: page 0 takes row, later pages add the first page's
                            // row rows plus row + addRow per page in between. Example: row 10,
                            // addRow 2: row page 2 starts at data row 12 + 10 = 22.
                            int column = i == 0 ? 0 : (tableCtrlInfo.row + tableCtrlInfo.addRow) * (i - 1) + tableCtrlInfo.row;
                            column += row;

                            // Keys in the value maps use X for the data row and Y for the data
                            // column.
                            System.Drawing.Point pos = new System.Drawing.Point(column, rows);

                            // Positions without a value leave their slot empty, but the grid still
                            // spans up to the last row and the widest column that had one.
                            if (hashPosToValue.ContainsKey(pos))
                            {
                                int index = j_temp + colStartPos + spaceColumn;
                                // Rows below the first use clones moved down by whole cell heights
                                // and appended to al, counted in table_lines for removal; the
                                // first row uses the live rowCell object, moved left when needed
                                // and listed in moveRecords so it can be moved back after saving.
                                if (row > 0)
                                {
                                    drR = this.tableCtrlInfo.drawCells[index].Clone(false);
                                    drR.Move(0, drR.Height() * row);//显示真正的内容

                                    al.Add(drR);

                                    table_lines++;
                                }
                                else
                                {
                                    drR = rowCell[index];//取出表格对应数

                                    if (moveSpace != 0)
                                    {
                                        drR.Move(-1 * moveSpace, 0);
                                        moveRecords.Add(index);
                                    }
                                }

                                //查找是否用该数据填充
                                if (hashPosToFont.ContainsKey(pos))
                                {
                                    FontProperty font = hashPosToFont[pos] as FontProperty;
                                    this.SetFontProperty(drR, font);
                                }

                                if (hashPosToTxtproperty.ContainsKey(pos))
                                {
                                    TextProperty property = hashPosToTxtproperty[pos] as TextProperty;
                                    this.SetTextProperty(drR, property);
                                }

                                string fillRowData = hashPosToValue[pos] as string;

                                drR.SetData(fillRowData);

                                this.SetColSpanWidth(drR, index, pos);

                                // These track the extent of the filled cells for the grid lines
                                // and the right edge that limits which header slots are filled.
                                table_cur_lines = row;
                                table_cur_column = table_cur_column > j_temp ? table_cur_column : j_temp;
                                table_cur_head_column = table_cur_head_column > drR.RightX() ? table_cur_head_column : drR.RightX();

                                // Only clones (row > 0) on the first column page are kept; the
                                // first row's repeated cells are page-repeat rowCell objects and
                                // stay on the page anyway.
                                if (j == 0 && j_temp < tableCtrlInfo.repeatCell && (row != 0))
                                    repeatRecords.Add(drR);
                            }
                        }
                    }

                    int repeatCellNumber = 0;
                    // On later column pages the kept clones are added back, and the grid is drawn
                    // from column 0 across the repeated columns plus the data columns.
                    if (j != 0 && tableCtrlInfo.repeatCell != 0 && tableCtrlInfo.repeatHead != 0)
                    {
                        //重复打印记录
                        repeatCellNumber = repeatRecords.Count;
                        for (int rep = 0; rep < repeatCellNumber; rep++)
                        {
                            al.Add(repeatRecords[rep]);
                        }

                        colStartPos = 0;
                        table_cur_column += tableCtrlInfo.repeatCell;
                    }

                    //打印表格线
                    table_head_lines = AddPrintTableLine(colStartPos + spaceColumn, table_cur_lines + 1, table_cur_column + 1);

                    //设置表头
                    table_cur_headlines = SetTableHead(i, j, table_cur_head_column, moveSpace);


                    //添加总的行数
                    table_lines = table_lines + table_head_lines + table_cur_headlines + repeatCellNumber;

                    // The header lines are the last table_cur_headlines objects in al and are
                    // skipped; every other object this page added is shifted left, except kept
                    // repeat clones on later column pages, which belong to the leading columns.
                    if (moveSpace != 0)
                    {
                        for (int cur = 0; cur < table_lines - table_cur_headlines; cur++)
                        {
                            DrawObject pageObj = al[al.Count - 1 - cur - table_cur_headlines] as DrawObject;

                            if (j > 0)
                            {
                                if (repeatRecords.Contains(pageObj) == false)
                                    pageObj.Move(-1 * moveSpace, 0);
                            }
                            else
                                pageObj.Move(-1 * moveSpace, 0);
                        }
                    }

                    // The page is saved with everything in place; the steps after this undo the
                    // page's changes.
                    SavePrintTempFile();

                    // Shifts are reversed on the live rowCell objects and on the tail header slots
                    // that SetTableHead moved left.
                    if (moveSpace != 0)
                    {
                        for (int m = 0; m < moveRecords.Count; m++)
                        {
                            rowCell[moveRecords[m]].Move(moveSpace, 0);
                        }
                        for (int i_p = 0; i_p < tableCtrlInfo.tailHead; i_p++)
                        {
                            tableCtrlInfo.drawHead[tableCtrlInfo.drawHead.Count - 1 - i_p].Move(moveSpace, 0);
                        }
                    }

                    // Fonts and text styles set from per-position properties are reset from
                    // firstRowCellsForRestore, only when both lists have the same length.
                    if (rowCell.Count == firstRowCellsForRestore.Count)
                    {
                        int loopCount = rowCell.Count;
                        for (int j_t = 0; j_t < loopCount; j_t++)
                        {
                            LOGFONT ft = firstRowCellsForRestore[j_t].GetFont();
                            if (ft != null)
                                rowCell[j_t].SetFont(ft);

                            TextStyle ts = firstRowCellsForRestore[j_t].GetTextStyle();
                            if (ts != null)
                                rowCell[j_t].SetTextStyle(ts);
                        }
                    }

                    // Header text styles are reset from drawHeadTxtStyleOrg, matched by position
                    // in the list.
                    int countLoop = tableCtrlInfo.drawHead.Count;
                    for (int i_tt = 0; i_tt < countLoop; i_tt++)
                    {
                        tableCtrlInfo.drawHead[i_tt].SetTextStyle(tableCtrlInfo.drawHeadTxtStyleOrg[i_tt]);
                    }

                    // The count removed must equal what this page appended, so no other object may
                    // be added to al while the page is built.
                    this.curPageNum++;          //增加当前页
                    al.RemoveRange(al.Count - table_lines, table_lines);
                    InitNextPagePrintObj();
                }//列页数循环//结束
            }//行页数循环

            // Steps back from one past the last saved page so curPageNum names the last page file,
            // as OnPrintPage expects.
            curPageNum--;
        }

        /// <summary>
        /// 设置表头
        /// </summary>
        private int SetTableHead(int pageRow, int pageColumn, int endPosX, int moveSpace)
        {
            // Fills the header slots for one page and returns how many frame lines
            // AddTableHeadLine reported. On row pages after the first, when the header is not
            // repeated, all header slots are hidden and 0 is returned.
            if (pageRow != 0 && tableCtrlInfo.isRepeatPrintHead == false)
            {
                for (int i = 0; i < tableCtrlInfo.drawHead.Count; i++)
                {
                    tableCtrlInfo.drawHead[i].IsPrint = false;
                }

                return 0;
            }

            // Only slots whose right edge lies within endPosX, the right edge of the printed
            // cells, are filled.
            int endColumn = GetEndColumnIndex(endPosX);

            int startColumn = 0;
            // Later column pages skip the first slots: repeatHead slots in repeat mode, which are
            // refilled below with the first header texts, and blankHead slots otherwise.
            if (tableCtrlInfo.repeatHead != 0 && tableCtrlInfo.repeatCell != 0)
                startColumn = pageColumn == 0 ? 0 : tableCtrlInfo.repeatHead;
            else
                startColumn = pageColumn == 0 ? 0 : tableCtrlInfo.blankHead;

            int startHead = 0;
            // First header text for this page. Example: 10 slots, tailHead 1, startColumn 2: page
            // 0 starts at 0, page 1 at 9, page 2 at 7 + 9 = 16.
            if (pageColumn != 0)
                startHead = (pageColumn - 1) * (tableCtrlInfo.drawHead.Count - startColumn - tableCtrlInfo.tailHead) + tableCtrlInfo.drawHead.Count - tableCtrlInfo.tailHead;
            else
                startHead = 0;

            string tableHeader = null;

            List<Point> headPoint = new List<Point>();
            if (tableCtrlInfo.repeatCell != 0 && tableCtrlInfo.repeatHead != 0)
            {
                // Repeated slots always show the first header texts, with text properties looked
                // up by slot index.
                for (int i = 0; i < startColumn; i++)
                {
                    tableHeader = tableHead[i];
                    tableCtrlInfo.drawHead[i].SetData(tableHeader);
                    DrawTextRect dr = null;
                    if (tableCtrlInfo.drawHead[i] is DrawTextRect)
                    {
                        dr = tableCtrlInfo.drawHead[i] as DrawTextRect;
                        if (this.hashTableHeadIndexToTxtproperty.ContainsKey(i))
                        {
                            TextProperty property = hashTableHeadIndexToTxtproperty[i] as TextProperty;
                            this.SetTextProperty(dr, property);
                        }
                    }

                    AddTableHeadPoint(i, headPoint);
                }
            }

            for (int i = startColumn; i < endColumn + 1; i++)
            {
                // Stops when the header texts run out before the slots do.
                if (startHead >= tableHead.Count)
                    break;

                tableHeader = tableHead[startHead];

                #region 表格标题的样式重写
                if (tableCtrlInfo.drawHead[i] is DrawTextRect)
                {
                    DrawTextRect dr = null;
                    dr = tableCtrlInfo.drawHead[i] as DrawTextRect;
                    // Text properties here are keyed by header text index, not by slot index.
                    if (this.hashTableHeadIndexToTxtproperty.ContainsKey(startHead))
                    {
                        TextProperty property = hashTableHeadIndexToTxtproperty[startHead] as TextProperty;
                        this.SetTextProperty(dr, property);
                    }
                }

                // When only tail headers remain, the slot index jumps to the tail slots and each
                // is moved left by moveSpace to follow the last filled column; FillTableData moves
                // them back after saving.
                if (tableHead.Count - startHead <= tableCtrlInfo.tailHead)
                {
                    if (i < tableCtrlInfo.drawHead.Count - tableCtrlInfo.tailHead)
                        i = tableCtrlInfo.drawHead.Count - tableCtrlInfo.tailHead;
                    tableCtrlInfo.drawHead[i].Move(-1 * moveSpace, 0);
                }
                #endregion

                tableCtrlInfo.drawHead[i].SetData(tableHeader);
                AddTableHeadPoint(i, headPoint);
                startHead++;
            }

            //添加表头的边框
            int  lines = AddTableHeadLine(headPoint);
            return lines; 
        }

        /// <summary>
        /// Scans header slots from the right and returns the last one whose right edge is at or
        /// before endPosX; returns 0 when none fits, so slot 0 is still filled.
        /// </summary>
        private int GetEndColumnIndex(int endPosX)
        {
            int endColumn = 0;

            for (int i = tableCtrlInfo.drawHead.Count - 1; i >= 0; i--)
            {
                DrawTextRect dr = tableCtrlInfo.drawHead[i] as DrawTextRect;
                if (dr.RightX() <= endPosX)
                {
                    endColumn = i;
                    break;
                }
            }
            return endColumn;
        }

        /// <summary>
        /// Adds a header slot's four corners to the frame points, only when the table property
        /// object exists, its border is on and headBorderLine marks this slot.
        /// </summary>
        private void AddTableHeadPoint(int i, List<System.Drawing.Point> headPoint)
        {
            if (tableCtrlInfo.drPropTable == null)
                return;
            if (tableCtrlInfo.drPropTable.IsPrintBorderLine == false)
                return;

            DrawTextRect dr = tableCtrlInfo.drawHead[i] as DrawTextRect;
            if (tableCtrlInfo.headBorderLine[i])
            {
                headPoint.Add(new System.Drawing.Point(dr.LeftX(), dr.TopY()));
                headPoint.Add(new System.Drawing.Point(dr.LeftX(), dr.BottomY()));
                headPoint.Add(new System.Drawing.Point(dr.RightX(), dr.TopY()));
                headPoint.Add(new System.Drawing.Point(dr.RightX(), dr.BottomY()));
            }
        }

        //得到打印行列数
        private void GetPageRowColumn(ref int pageRow, ref int pageColumn)
        {
            // When the header is not repeated, addRow is the number of cell heights between the
            // table top and the first cell, rows that later row pages use for data.
            if (tableCtrlInfo.isRepeatPrintHead == false)
                tableCtrlInfo.addRow = (tableCtrlInfo.drawCells[0].TopY() - tableCtrlInfo.src.Y) / tableCtrlInfo.drawCells[0].Height();

            // dataTableRow + 1 is taken as the row count. Example: row 10, addRow 2, 35 rows: 25
            // after the first page at 12 per page give 2 full pages plus 1, so 4 row pages.
            if (dataTableRow + 1 - tableCtrlInfo.row <= 0)
                pageRow = 1;
            else
            {
                pageRow = (dataTableRow + 1 - tableCtrlInfo.row) / (tableCtrlInfo.row + tableCtrlInfo.addRow);
                pageRow = ((dataTableRow + 1 - tableCtrlInfo.row) % (tableCtrlInfo.row + tableCtrlInfo.addRow) == 0 ? pageRow : pageRow + 1);
                pageRow = pageRow + 1;
            }

            //列页数
            int single_baseColumn = tableCtrlInfo.drawCells.Count;
            // Later column pages take the cell slots not used for repeated, blank or tail cells.
            int single_baseColumnNoRepeat = tableCtrlInfo.drawCells.Count - tableCtrlInfo.repeatCell - tableCtrlInfo.blankCell - tableCtrlInfo.tailCell;

            int tableColumn = dataTableColumn + 1;
            if (tableColumn - single_baseColumn <= 0)
                pageColumn = 1;
            else
            {
                // Example: 8 cells with 2 repeated and 1 tail leave 5 per later page; 20 columns
                // leave 12 after the first page, 2 full pages plus 1, so 4 column pages.
                int tempColumn = tableColumn - (single_baseColumn - tableCtrlInfo.tailCell) - tableCtrlInfo.tailCell;
                int toatalTempPage = tempColumn / single_baseColumnNoRepeat;

                if (tempColumn % single_baseColumnNoRepeat == 0)
                    pageColumn = 1 + toatalTempPage;
                else
                    pageColumn = 1 + toatalTempPage + 1;
            }
        }

        /// <summary>
        /// 移动打印对象单元格的行
        /// </summary>
        private void MoveCells()
        {
            // Moves both the template cells and the first-row cells up by the gap between the
            // table top and the first cell, so data rows start where the header was. After the
            // first call the gap is zero, so later calls change nothing.
            if (tableCtrlInfo.addRow > 0 && tableCtrlInfo.isRepeatPrintHead == false)
            {
                int adDis = tableCtrlInfo.src.Y - tableCtrlInfo.drawCells[0].TopY();

                foreach (DrawObject dr in this.tableCtrlInfo.drawCells)
                {
                    dr.Move(0, adDis);
                }

                foreach (DrawObject dr in this.rowCell)
                {
                    dr.Move(0, adDis);
                }
            }
        }

        /// <summary>
        /// True only when the template is marked one-page-two and the runtime flag is still set.
        /// </summary>
        private bool MeetOnePageTwoReport()
        {
            bool retVal = headInfo.IsOnePageTwoReport;
            return retVal && pageTwoReport;
        }

        /// <summary>
        /// 获取份页
        /// </summary>
        /// <param name="curNum">当前页</param>
        /// <param name="totalNum">总页数</param>
        private void GetPiecesPage(ref int curNum, ref int totalNum)
        {
            // On the first page of the first copy, pages gets the last page number appended and 0
            // in front, turning it into a list of section boundaries; a break after page 3 of 5
            // gives [0, 3, 5].
            if (printPageNum == 1 && printCopys == 0)
            {
                pages.Add(this.curPageNum);
                pages.Insert(0, 0);
            }

            int index = 0;

            // Finds the first boundary at or above the page: page 4 stops at 5, giving page 1 of
            // 2; page 2 stops at 3, giving page 2 of 3.
            for (index = 0; index < pages.Count; index++)
            {
                if (printPageNum <= pages[index]) break;
            }

            // With an empty list, or a page at or below the first boundary, index stays 0 and the
            // caller's numbers are kept.
            if (index > 0)
            {
                curNum = this.printPageNum - pages[index - 1];
                totalNum = pages[index] - pages[index - 1];
            }
        }

        /// <summary>
        /// 得到起始列
        /// </summary>
        /// <param name="curColumnPage">当前列打印页数</param>
        /// <returns>起始列</returns>
        private int GetStartColumn(int curColumnPage)
        {
            // The first column page starts at slot 0; later ones skip repeatCell slots in repeat
            // mode, which the kept repeat cells fill, or blankCell slots otherwise.
            int startColumn = 0;
            if (tableCtrlInfo.repeatHead != 0 && tableCtrlInfo.repeatCell != 0)
            {
                //此处重复列需要的处理
                startColumn = curColumnPage != 0 ? tableCtrlInfo.repeatCell : 0;
            }
            else
            {
                startColumn = curColumnPage != 0 ? tableCtrlInfo.blankCell : 0;
            }
            return startColumn;
        }

        /// <summary>
        /// 得到剩余列的个数
        /// </summary>
        /// <param name="curColumnPage">当前打印列</param>
        /// <param name="totalColumnPage">总的打印列</param>
        /// <param name="startColumn">起始打印列</param>
        /// <returns>剩余列的个数</returns>
        private int GetSpaceColumn(int curColumnPage, int totalColumnPage, int startColumn)
        {
            // Counts empty slots to skip on the last column page, only when both tail header and
            // tail cell slots exist; the result is reduced by startColumn and never negative.
            // Example: column 8, tailCell 1, startColumn 2, page 2, 14 data columns: earlier pages
            // covered 12, 2 remain, so 6 empty minus 2 gives 4, and data then fills slots 6 and 7.
            int space = 0;
            if (curColumnPage == totalColumnPage - 1 && tableCtrlInfo.tailHead != 0 && tableCtrlInfo.tailCell != 0)
            {
                int data = 0;
                // With no data columns the header count stands in for the column count.
                if (dataTableColumn == 0)
                    data = tableHead.Count;
                else
                    data = dataTableColumn + 1;

                int temp = data - ((tableCtrlInfo.column - startColumn - tableCtrlInfo.tailCell) * (curColumnPage - 1) + tableCtrlInfo.column - tableCtrlInfo.tailCell);
                space = tableCtrlInfo.column - temp;
            }

            if (space > startColumn)
                space = space - startColumn;
            else
                space = 0;

            return space;
        }

        /// <summary>
        /// 得到对象的移动距离
        /// </summary>
        /// <param name="startColumn">起始列</param>
        /// <param name="spaceColumn">遗漏列</param>
        /// <returns>移动距离</returns>
        private int GetMoveSpace(int startColumn, int spaceColumn)
        {
            // Distance from the page's start slot to the first slot actually printed; skipping 4
            // slots 50 wide gives 200. Zero when nothing is skipped.
            int moveSpace = 0;
            if (spaceColumn != 0)
            {
                DrawObject firstPrintedCell = tableCtrlInfo.drawCells[startColumn + spaceColumn];
                DrawObject startCell = tableCtrlInfo.drawCells[startColumn];

                moveSpace = firstPrintedCell.LeftX() - startCell.LeftX();
            }

            return moveSpace;
        }

        /// <summary>
        /// For the last header-only page, finds how far the tail headers must move left to follow
        /// the last filled slot; singleSpaceSum is the number of unused free slots on that page.
        /// Example: 10 slots, 1 tail, 7 free per page, 3 unused: slots 6 to 8 are empty and the
        /// move is the right edge of slot 8 minus the left edge of slot 6. Zero without tail slots
        /// or without a gap.
        /// </summary>
        private int GetMoveOnlyHead(int totalPage)
        {
            int moveSpace = 0;

            int tableHeadDrCount = tableCtrlInfo.drawHead.Count - tableCtrlInfo.repeatHead - tableCtrlInfo.blankHead - tableCtrlInfo.tailHead;
            int lastRecordCount = tableHead.Count - tableHeadDrCount * (totalPage - 1) - tableCtrlInfo.repeatHead - tableCtrlInfo.blankHead - tableCtrlInfo.tailHead;

            int singleSpaceSum = tableHeadDrCount - lastRecordCount;

            if (singleSpaceSum != 0 && tableCtrlInfo.tailHead!=0)
            {
                int indexInHead = tableCtrlInfo.drawHead.Count-1 - tableCtrlInfo.tailHead;

                DrawObject lastFreeSlot = tableCtrlInfo.drawHead[indexInHead];
                DrawObject firstEmptySlot = tableCtrlInfo.drawHead[indexInHead - singleSpaceSum+1];

                moveSpace = lastFreeSlot.RightX() - firstEmptySlot.LeftX();
            }

            return moveSpace;
        }

        /// <summary>
        /// 实现表格的边框
        /// </summary>
        /// <param name="curPageNum">当前列打印页数</param>
        /// <returns>添加的线条数</returns>
        private int AddPrintLineOnlyHead(int curPageNum)
        {
            // Adds one bottom line under the header row, from the left edge of the page's first
            // slot (blankHead on later pages) to the right edge of the last slot holding a value,
            // at that slot's bottom, and returns 1 so the caller can remove it. Returns 0 without
            // a table property object or when its border is off.
            if (tableCtrlInfo.drPropTable == null)
                return 0;
            if (tableCtrlInfo.drPropTable.IsPrintBorderLine == false)
                return 0;

            //查找最后一个已设值的表头
            int lastIndex = 0;
            int i = 0;

            for (i = tableCtrlInfo.drawHead.Count - 1; i >= 0; i--)
            {
                if (tableCtrlInfo.drawHead[i].HasSetData())
                {
                    lastIndex = i;
                    break;
                }
            }

            DrawObject lastSetHead = tableCtrlInfo.drawHead[lastIndex];
            Point lastSetCorner = new Point(lastSetHead.RightX(), lastSetHead.BottomY());

            int frameStartIndex = curPageNum == 0 ? 0 : tableCtrlInfo.blankHead;
            DrawObject firstHead = tableCtrlInfo.drawHead[frameStartIndex];
            Point firstCorner = new Point(firstHead.LeftX(), firstHead.BottomY());

            this.al.Add(new DrawLine(firstCorner.X, lastSetCorner.Y, lastSetCorner.X, lastSetCorner.Y));

            return 1;
        }

        /// <summary>
        /// 保存并恢复到当前页
        /// </summary>
        private void SaveAndCleanCurrentPage()
        {
            // Performs the same page break as a repeated id in SetPrintData, without filling any
            // value into the new page.
            SavePrintTempFile();

            curPageNum++;               //保存当前页
            RestoreProperty();          //恢复当前页中被修改属性的对象
            hashDroToIndex.Clear();     //清除已经恢复的对象记录

            InitNextPagePrintObj();     //初始化下一页
        }

        #endregion

        #region 私有成员变量
        /// <summary>
        /// Section end page numbers added by ReadNextTemplate for non-continuous numbering;
        /// GetPiecesPage adds 0 and the last page, and OnPrintPage clears the list after the last
        /// copy.
        /// </summary>
        private List<int> pages = new List<int>();//每页页码列表

        //自动两份一页的拆分模式
        private bool pageTwoReport = true;

        //自动分页表格填充模式打印时需要增加记录的行数
        int cellsFrameLines = 0;
        #endregion
    }
}
