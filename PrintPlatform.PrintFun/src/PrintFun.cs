/*
 * Facade that exposes template reading, data filling, table setup, preview and printing through
 * IPrintInterface. Nearly every call is forwarded to whichever PrintEngine printBase currently
 * refers to. ReadTemplate reads the head info and switches printBase to the paginal or serial
 * engine according to the print type. Calls made before it therefore reach the plain PrintEngine
 * created with the class. The paginal and serial engines live as long as this object and are
 * reused each time they are selected. PreviewTemplate and PrintTemplate bypass these fields and
 * build a fresh PreviewPrintTemplate for every call.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.Windows.Forms;
using PrintPlatform.Common;
using PrintPlatform.DrawObjs;
using PrintPlatform.TemplateManager;
using System.Collections.Generic;
using PrintPlatform.PrintFun;

namespace PrintPlatform.PrintFun
{    
    /// <summary>
    /// 类名：PrintFun
    /// 功能：对模板打印接口类：编辑、预览、打印
    /// </summary>    
    [ClassInterface(ClassInterfaceType.None)]
    [GuidAttribute("1EDA54F6-DA4C-4bc6-953A-D42F45EEAA3B")]    
    public class PrintFun : IPrintInterface
    {
        #region 变量
        /// <summary>
        /// 打印基类实例
        /// </summary>  
        private PrintEngine printBase =new PrintEngine();
        
        /// <summary>
        /// Engine used for every template whose print type is not Paginal. It is kept for the
        /// object's lifetime and reused each time ReadTemplate selects it.
        /// </summary>
        private PrintSerial   printsl =new PrintSerial();

        /// <summary>
        /// Engine for paginal templates. SetOnePageTwoReport and GetTotalPagesNumForPrintTable call
        /// it directly, whatever printBase currently points at.
        /// </summary>
        private PrintPaginal  printpl = new PrintPaginal();
        #endregion

        #region 读取模板

        /// <summary>
        /// 读取模板
        /// </summary>
        /// <returns></returns>        
        public bool ReadTemplate(string name)
        {
            bool bRet = true;

            // The head is read through the current engine before the switch, so on the first call
            // the plain PrintEngine performs this read.
            PrintPlatform.TemplateManager.TplHeadInfo hInfo = this.printBase.ReadHeadTemplate(name);

            // A missing head leaves printBase unchanged and makes the call return false.
            if (hInfo == null)
            {
                bRet = false;
            }
            else 
            {
                // Paginal templates go to the paginal engine; every other print type goes to the
                // serial one.
                if (hInfo.PrintType == PrintPlatform.TemplateManager.PrintType.Paginal)
                {
                    this.printBase = this.printpl;                   
                }
                else 
                {
                   
                    this.printBase = this.printsl;
                }

                // The head is handed to the chosen engine before its body is read, so the engine
                // knows the template's layout when reading.
                this.printBase.SetHeadInfo(hInfo);
                bRet = this.printBase.ReadTemplate(name);
            }

            return bRet;
        }

        //读取下一个模板
        // 第二个参数表示，打印下一个模板时，是否把打印的模板置为null，true,为不置null
        public bool ReadNextTemplate(string name,bool pageSeries)
        {
            // The engine chosen by the last ReadTemplate is kept, so the print type of the next
            // template does not switch engines.
            TplHeadInfo hInfo = printBase.ReadHeadTemplate(name);
            printBase.SetHeadInfo(hInfo);
            return printBase.ReadNextTemplate(name,pageSeries);
        }

        /// <summary>
        /// 设置报表的类型，一页印双报表，还是印一份报表
        /// </summary>
        public void SetOnePageTwoReport(bool value)
        {
            // This goes to the paginal engine even when a serial template is loaded.
            printpl.SetOnePageTwoReport(value); 
        }

        #endregion

        #region 标识ID赋值

        /// <summary>
        /// 赋值----不区分列----须模板上打印元素的Text属性必须为对应的项目
        /// </summary>

        public bool SetPrintData(string id, string value)
        {
            // Data goes to the current engine, so it has to be set after ReadTemplate has chosen
            // the paginal or serial engine; otherwise it lands on an engine that will not print.
            return printBase.SetPrintData(id, value);
        }
        public bool SetPrintData(int groupIndex, string id, string value)
        {
            return printBase.SetPrintData(groupIndex, id, value);
        }

        /// <summary>
        /// 重新设置打印数据
        /// </summary>
        public bool ResetPrintData(int groupIndex, string id, string value)
        {
            return printBase.ResetPrintData(groupIndex, id, value);
        }

        /// <summary>
        /// 设置模板的属性值
        /// </summary>
        public bool SetPrintPropertyValue(int groupIndex, string id, string propertyName, object value, object[] index = null)
        {
            // A null engine yields false instead of an exception.
            if (printBase == null)
            {
                return false;
            }
            else
            {
                return printBase.SetPrintPropertyValue(groupIndex, id, propertyName, value, index);
            }
        }
  
        #endregion

        #region 操作表格(V1.4added)
        /// <summary>
        /// 取得表格指定类型的最大标签数
        /// </summary>
        /// <param name="tableType"></param>
        /// <returns></returns>
        public int GetTablePageItemMaxCount(Type tableType)
        {
            // The per-page row limit is answered by the engine currently loaded, so it depends on
            // which template type was read last.
            return printBase.GetTableMaxRowCountPerPage(tableType);
        }

        public int GetTablePageItemMaxCount(string printId, int index)
        {
            return printBase.GetTableMaxRowCountPerPage(printId, index);
        }

        /// <summary>
        /// 设置表格指定类型的表头数据
        /// </summary>
        /// <param name="tableType"></param>
        /// <returns></returns>        
       
        public bool SetTableHeaderData(Type tableType, TableRowData headerRowData)
        {
            return printBase.SetTableHeaderData(tableType, headerRowData);
        }

        public bool SetTableHeaderData(string printId, int index, TableRowData headerRowData)
        {
            return printBase.SetTableHeaderData(printId, index, headerRowData);
        }

        public bool SetTableCategoryNames(string printId, int index, List<string> categoryNames)
        {
            return printBase.SetTableCategoryNames(printId, index, categoryNames);
        }

        /// <summary>
        /// 添加表格行数据，返回是否成功,数据格中的回车符('\n')可用于实现多行的格显示
        /// </summary>
        /// <param name="tableType"></param>
        /// <param name="rowData"></param>
        /// <returns></returns>
                
        public bool AddTableRowData(Type tableType, TableRowData rowData)
        {
            return printBase.AddTableRowData(tableType, rowData);
        }
        public bool AddTableRowData(string printId, int index, TableRowData rowData)
        {
            return printBase.AddTableRowData(printId, index, rowData);
        }
        
        #endregion

        #region 打印 预览

        public bool Print()
        {
            // Print is the single-copy case of MultiPrint.
            return printBase.StartPrint(1);
        }

        public bool MultiPrint(int copies)
        {            
            // The copy count is passed straight to the engine's StartPrint.
            return printBase.StartPrint(copies);
        }

        public bool Preview()
        {            
            // Passing null leaves the owner choice to the engine.
            return printBase.StartPreview(null);            
        }
        public bool Preview(Form owner)
        {            
            return printBase.StartPreview(owner);            
        }
        #endregion


        /// <summary>
        /// 设置制定标识ID的打印控件的大小
        /// </summary>
        public bool SetPrintIDSize(string id, int index, int width, int height)
        {
            return printBase.SetPrintIDSize(id, index, width, height);
        }

        /// <summary>
        /// 获取指定标识ID的打印控件的大小
        /// </summary>
        public bool GetPrintIDSize(string id, int index, ref int width, ref int height)
        {
            return printBase.GetPrintIDSize(id, index, ref width, ref height);
        }

        /// <summary>
        /// 设置标识ID的物件是否要打印
        /// </summary>
        public bool SetIDIsPrint(bool bPrint, string id, int index)
        {
            return printBase.SetIDIsPrint(bPrint, id, index);
        }

        /// <summary>
        /// 清空指定index的打印ID的数据
        /// </summary>
        /// <returns></returns>
        public bool ClearSetData(string id, int index)
        {
            return printBase.ClearSetData(id, index);
        }
        
        public bool SetExPrintData(string id, string value, TextProperty property, FontProperty font)
        {
            // The initial true is always overwritten by the engine's result; the same holds for
            // every wrapper below that starts with ret set to true.
            bool ret = true;
            
            ret = printBase.SetExPrintData(id, value, property, font);
            
            return ret;
        }
        public bool SetExPrintData(int groupIndex, string id, string value, TextProperty property, FontProperty font)
        {
            bool ret = true;

            ret = printBase.SetExPrintData(groupIndex, id, value, property, font);

            return ret;
        }
        
        public bool SetExTextPrintData(string id, string value, TextProperty property)
        {
            bool ret = true;
            
            // This text-only variant calls the engine's three-argument overload with a
            // TextProperty and no FontProperty.
            ret = printBase.SetExPrintData(id, value, property);
            
            return ret;
        }
        public bool SetExTextPrintData(int groupIndex, string id, string value, TextProperty property)
        {
            bool ret = true;

            ret = printBase.SetExPrintData(groupIndex, id, value, property);

            return ret;
        }

        
        public bool SetExFontPrintData(string id, string value, FontProperty font)
        {
            bool ret = true;
            
            // This font-only variant calls the same three-argument overload with a FontProperty
            // and no TextProperty.
            ret = printBase.SetExPrintData(id, value, font);
            
            return ret;
        }
        public bool SetExFontPrintData(int groupIndex, string id, string value, FontProperty font)
        {
            bool ret = true;

            ret = printBase.SetExPrintData(groupIndex, id, value, font);

            return ret;
        }
        
        public bool SetPrintTableData(int row, int column, string value)
        {
            bool ret = true;
            
            // The cell is addressed by row and column on the engine's single current table.
            ret = printBase.SetPrintTableData(row, column, value);
                        
            return ret;
        }

        
        public bool SetPrintTableData(int row, int column, string value, int colSpan)
        {
            bool ret = true;

            ret = printBase.SetPrintTableData(row, column, value, colSpan);

            return ret;
        }

        
        public bool SetExPrintTableData(int row, int column, string value, TextProperty property, FontProperty font)
        {
            bool ret = true;
            
            // Without an explicit span, the cell is set with a column span of 1, as in the two
            // variants below.
            ret = printBase.SetExPrintTableData(row,column,value,property,font,1);
            
            return ret;
        }
        
        public bool SetExFontPrintTableData(int row, int column, string value,  FontProperty font)
        {
            bool ret = true;
            
            ret = printBase.SetExPrintTableData(row, column, value, font,1);
            
            return ret;
        }
        
        public bool SetExTextPrintTableData(int row, int column, string value, TextProperty property)
        {
            bool ret = true;
            
            ret = printBase.SetExPrintTableData(row, column, value, property,1);
            
            return ret;
        }

        
        public bool SetExPrintTableData(int row, int column, string value, TextProperty property, FontProperty font,int colSpan)
        {
            bool ret = true;

            // The caller's colSpan is passed on as given, unlike the fixed span of 1 used by the
            // overloads without it.
            ret = printBase.SetExPrintTableData(row, column, value, property, font, colSpan);

            return ret;
        }
        
        public bool SetExFontPrintTableData(int row, int column, string value, FontProperty font, int colSpan)
        {
            bool ret = true;

            ret = printBase.SetExPrintTableData(row, column, value, font, colSpan);

            return ret;
        }
        
        public bool SetExTextPrintTableData(int row, int column, string value,  TextProperty property, int colSpan)
        {
            bool ret = true;

            ret = printBase.SetExPrintTableData(row, column, value, property, colSpan);

            return ret;
        }
                
        public bool SetPrintTableHeadData(int index,  string value)
        {
            bool ret = true;

            // Header cells are addressed by a single index rather than by row and column.
            ret = printBase.SetPrintTableHeadData(index,value);

            return ret;
        }
       
        public bool SetPrintTableHeadData(int index, string value, TextProperty property)
        {
            bool ret = true;

            ret = printBase.SetPrintTableHeadData(index, value, property);

            return ret;
        }

        /// <summary>
        /// 清除临时文件
        /// </summary>
        public void ClearTempFile()
        {
            // Only the current engine clears its temp files; the engine not currently selected is
            // not asked to.
            this.printBase.ClearTempFile();
        }

        /// <summary>
        /// 获取模板类型
        /// </summary>
        public int GetTemplateType() 
        {
            return this.printBase.GetTemplateType();
        }

        /// <summary>
        /// 设置临时目录
        /// </summary>
        public void SetPrintTempDir(string dirName) 
        {
            // The directory goes to all three engines so that whichever one ReadTemplate selects
            // later already has it. When printBase is one of the other two, that engine receives
            // the directory twice.
            this.printBase.SetPrintTempDir(dirName);
            this.printpl.SetPrintTempDir(dirName);
            this.printsl.SetPrintTempDir(dirName);
        }

        #region V1.48Added

        /// <summary>
        /// 预览某个文件，支持多份以及一份多文
        /// </summary>      
        public bool PreviewTemplate(string name)
        {
            // A fresh PreviewPrintTemplate is used, so this preview neither uses nor changes the
            // template, data or engine held in printBase.
            PreviewPrintTemplate printTemp = new PreviewPrintTemplate();
            // The preview opens only if the template read succeeds; otherwise that false is
            // returned.
            bool ret = printTemp.ReadTempleForPreview(name);
            if(ret)
            {
                ret = printTemp.StartPreview(null);               
            }
            return ret;
        }

        public bool PreviewTemplate(string name, Form owner)
        {
            PreviewPrintTemplate printTemp = new PreviewPrintTemplate();
            bool ret = printTemp.ReadTempleForPreview(name);
            if (ret)
            {
                ret = printTemp.StartPreview(owner);               
            }
            return ret;
        } 

        /// <summary>
        /// 打印某个文件，支持多份以及一份多文
        /// </summary>
        public bool PrintTemplate(string name)
        {
            // One copy of the stored template is printed through its own engine, independent of
            // printBase.
            PreviewPrintTemplate printTemp = new PreviewPrintTemplate();
            bool ret = printTemp.ReadTempleForPreview(name);
            if (ret)
            {
                ret = printTemp.StartPrint(1);
            }
            return ret;            
        }

        

        /// <summary>
        /// V1.7添加方法，单据打印时，用户最终确定表格起始打印列与模板表格起始列一致，从1开始
        /// </summary>       
        public bool SetTableBlankCells(int heads, int cells)
        {
            // The head and cell counts are passed through unchanged to the current engine.
            return printBase.SetTableBlankCells(heads, cells);
        }

        //V1.8添加，单据打印时，用户最终确定表格表头重复是否要重复
        public bool SetTableRepeatCells(int heads, int cells)
        {
            return printBase.SetTableRepeatCells(heads, cells);
        }

        //1.9添加，设置表格尾部是否要空行
        /// <summary>
        /// 单据打印时，用户最终确定表格表格尾是否要空行
        /// </summary>
        public bool SetTableTailCells(int heads, int cells)
        {
            return printBase.SetTableTailCells(heads, cells);
        }

        //1.95添加，序时簿打印
        public bool SetRowPageTableHeadRepeat(bool bPrint)
        {
            // This row-page variant calls an engine overload of SetTableRepeatCells that takes a
            // single flag rather than head and cell counts.
            return printBase.SetTableRepeatCells(bPrint);
        }
        
        /// <summary>
        /// 查看模板中是否有该ID
        /// </summary>        
        public bool FindPrintCtrlID(string id, int index)
        {
            return printBase.FindPrintCtrlID(id, index);
        }

        /// <summary>
        /// 查看模板ID有没有被赋值
        /// </summary>  
        public bool PrintCtrlIDHasSetDate(string id, int index)
        {
            return printBase.PrintCtrlIDHasSetDate(id, index);
        }

        /// <summary>
        /// 将某一行添加cells下划线
        /// </summary>        
        public void AddCellsLine(string id, int start, int end)
        {
            printBase.AddCellsLine(id, start, end);
        }

        #endregion

        #region V1.58Added

        /// <summary>
        /// 判断模板是否是一页打印2个报表
        /// </summary>        
        public bool IsOnePageDouble(string name)
        {
            // The named template is queried through the current engine, and no engine switch
            // happens.
            return printBase.IsOnePageDouble(name);
        }

        #endregion
        #region V1.61Added
        /// <summary>
        /// 判断模板上的对象是否支持groupIndex
        /// </summary>        
        public bool EnableGroupIndex(string name)
        {
            return printBase.EnableGroupIndex(name);
        }
        #endregion

        #region V1.7Added

        //在模板集中打印单据，要复制报表内容
        public bool CopyPrintObjs(int copyIndex, int total)
        {
            // The copy index and total are passed unchanged to the current engine, which does the
            // copying.
            return printBase.CopyPrintObjs(copyIndex, total);
        }

        #endregion

        #region V1.6Added

        /// <summary>
        /// 判断当前机器的机器是否支持彩色打印
        /// </summary>        
        public bool IsSupportsColor()
        {
            // The answer comes from the current engine.
            return printBase.IsSupportsColor();
        }

        /// <summary>
        /// 返回当前机器机器是否支持彩色打印
        /// </summary>
        public bool IsColorPrinting()
        {
            return printBase.IsColorPrinting();
        }

        #endregion

        #region V1.8

        /// <summary>
        /// 判断模板是否是双联单据，此时要打印2个单
        /// </summary>        
        public bool IsDoubleColumn(string name)
        {
            return printBase.IsDoubleColumn(name);
        }

        /// <summary>
        /// 强制更改模板中打印对象的偏移量。正数向下和右，负数向上或左
        /// </summary>        
        public void ReviseOffset(int deltaX,int deltaY)
        {
            // Only the current engine is affected, so this call has to come after ReadTemplate to
            // reach the engine that will print.
            printBase.ReviseOffset(deltaX, deltaY);
        }

        /// <summary>
        /// 取得模板中某个打印元素的数目
        /// </summary>
        public int  GetSpecialObjectCountInTpl(string objID)
        {
            return printBase.GetSpecialObjectCountInTpl(objID);
        }
        #endregion

        #region V1.9
        /// <summary>
        /// 是否是某种打印ID 
        /// </summary>       
        
        public bool IsMatchPrintId(string regexStr)
        {
            return printBase.IsMatchPrintId(regexStr);
        }
        #endregion

        #region V2.0

        /// <summary>
        /// 得到表格类模板设计的行数
        /// </summary>        
        public int GetTableRowsInTpl(string tplFilename)
        {
            // The row count is read from the named file through the current engine, without
            // switching engines.
            return printBase.GetTableRowsInTpl(tplFilename);
        }

        /// <summary>
        /// 设置打印页主序优先还是行数优先
        /// </summary>        
        public void SetTaskPageSeriesFlag(bool isPagesSeries)
        {
            // The flag is stored on the current engine only. If ReadTemplate later switches
            // engines, the new engine keeps its own earlier value.
            printBase.IsTaskPagesSeries = isPagesSeries;
        }

        /// <summary>
        /// 根据模板名称及打印数据及表头行及赠表头列、赠列数等，得到打印页数
        /// </summary>        
        public int GetTotalPagesNumForPrintTable(string Filename, int tableRows, int tableCols, bool isRowHeadRepeat,
                                                 bool isColHeadRepeat, int colsHeadRepeat)
        {
            // Page counting always uses the paginal engine, whatever template is loaded.
            return printpl.GetTotalPagesNumForPrintTable(Filename, tableRows, tableCols, isRowHeadRepeat, isColHeadRepeat, colsHeadRepeat);
        }
        #endregion

        #region V1.7.7.35
        /// <summary>
        /// 是否要去除打印边界（ 用于支持去除打印边界的标签机）
        /// </summary>
        public bool IsRemovePrintHardMargin()
        {
            return printBase.IsRemovePrintHardMargin;
        }

        /// <summary>
        /// 设置是否要去除打印边界（ 用于支持去除打印边界的标签机）
        /// </summary>
        public void SetRemovePrintHardMargin(bool isRemove)
        {
            // As with SetTaskPageSeriesFlag, this flag lives on the current engine only and does
            // not carry over to an engine selected by a later ReadTemplate.
            printBase.IsRemovePrintHardMargin = isRemove;
        }
        #endregion
    }
}
