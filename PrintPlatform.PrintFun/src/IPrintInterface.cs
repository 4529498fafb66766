using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using PrintPlatform.DrawObjs;

namespace PrintPlatform.PrintFun
{
    //提供外部调用的COM接口以及枚举类型的声明，只能用于PrintFun工程
    //为防止接口更改，此接口已经出版，不提供增加接口函数的功能

    /// <summary>
    /// 打印接口
    /// </summary>
    [Guid("8063FCB6-B495-4200-AE01-6898E965CD99")]
    public interface IPrintInterface
    {
        #region 用于串行打印的函数

        /// <summary>
        /// 添加允许打印的模板
        /// </summary>
        /// <param name="name">模板名，包含后缀(.xml)</param>
        /// <returns>成功返回true，失败返回false</returns>
        bool ReadTemplate(string name);

        /// <summary>
        /// 为模板对象设置值
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="value">值</param>
        /// <returns>成功返回true，失败返回false</returns>
        bool SetPrintData(string id, string value);

        /// <summary>
        /// 为模板对象设置值(用于组合模板)
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="value">值</param>
        /// <param name="groupIndex">组号</param>
        /// <returns>成功返回true，失败返回false</returns>
        bool SetPrintData(int groupIndex, string id, string value);
        /// <summary>
        /// 重新销值
        /// </summary>
        /// <param name="id"></param>
        /// <param name="value"></param>
        /// <param name="groupIndex"></param>
        /// <returns></returns>
        bool ResetPrintData(int groupIndex, string id, string value);
         /// <summary>
        /// 得到表格一页中具有表头时和不具有表头时包含的最大数据行数
        /// </summary>
        /// <param name="tableType">表格对象类型</param>
        /// <returns>数据行数</returns>
        int GetTablePageItemMaxCount(Type tableType);

        /// <summary>
        /// 得到表格一页中具有表头时和不具有表头时包含的最大数据行数
        /// </summary>
        /// <param name="printId">表格ID</param>
        /// <param name="index">表格对象组号</param>
        /// <returns>数据行数</returns>
        int GetTablePageItemMaxCount(string printId, int index);

        /// <summary>
        /// 为表格的表头部分添加数据，整行
        /// </summary>
        /// <param name="tableType">表格对象类型</param>
        /// <param name="headerRowData">表头数据</param>
        /// <returns>true成功,false失败</returns>
        bool SetTableHeaderData(Type tableType, TableRowData headerRowData);

        /// <summary>
        /// 为表格的表头部分添加数据，整行
        /// </summary>
        /// <param name="printId">表格ID</param>
        /// <param name="index">表格对象组号</param>
        /// <param name="headerRowData">表头数据</param>
        /// <returns>true成功,false失败</returns>
        bool SetTableHeaderData(string printId, int index, TableRowData headerRowData);

        /// <summary>
        /// 为表格添加数据，整行
        /// </summary>
        /// <param name="tableType">表格对象类型</param>
        /// <param name="rowData">表头数据</param>
        /// <returns>true成功,false失败</returns>
        bool AddTableRowData(Type tableType, TableRowData rowData);

        /// <summary>
        /// 为表格添加数据，整行
        /// </summary>
        /// <param name="printId">表格ID</param>
        /// <param name="index">表格对象组号</param>
        /// <param name="rowData">表头数据</param>
        /// <returns>true成功,false失败</returns>
        bool AddTableRowData(string printId, int index, TableRowData rowData);

        /// <summary>
        /// 开始打印(包括打印预览)
        /// </summary>
        /// <returns></returns>
        bool Print();

        /// <summary>
        /// 多份打印
        /// </summary>
        /// <param name="copies">打印份数</param>
        /// <returns></returns>
        bool MultiPrint(int copies);

        /// <summary>
        /// 预览
        /// </summary>
        /// <returns></returns>
        bool Preview();

        /// <summary>
        /// 预览
        /// </summary>
        /// <param name="owner">调用预览窗口的窗口</param>
        /// <returns></returns>
        bool Preview(Form owner);

        /// <summary>
        /// 为模板对象扩展设置值
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="value">值</param>
        /// <param name="property">文本属性(该属性不支持TextMode属性的下拉框，需要用到该属性请使用SetPrintData(string id, string value))</param>
        /// <param name="font">字形属性</param>
        /// <returns></returns>
        bool SetExPrintData(string id, string value, TextProperty property, FontProperty font);

        /// <summary>
        /// 为模板对象扩展设置值(用于组合模板)
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="value">值</param>
        /// <param name="groupIndex">组号</param>
        /// <param name="property">文本属性(该属性不支持TextMode属性的下拉框，需要用到该属性请使用SetPrintData(string id, string value))</param>
        /// <param name="font">字形属性</param>
        /// <returns></returns>
        bool SetExPrintData(int groupIndex, string id, string value, TextProperty property, FontProperty font);

        /// <summary>
        /// 为模板对象扩展设置值
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="value">值</param>
        /// <param name="property">文本属性(该属性不支持TextMode属性的下拉框，需要用到该属性请使用SetPrintData(string id, string value))</param>
        /// <returns></returns>
        bool SetExTextPrintData(string id, string value, TextProperty property);

        /// <summary>
        /// 为模板对象扩展设置值(用于组合模板)
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="value">值</param>
        /// <param name="groupIndex">组号</param>
        /// <param name="property">文本属性(该属性不支持TextMode属性的下拉框，需要用到该属性请使用SetPrintData(string id, string value))</param>
        /// <returns></returns>
        bool SetExTextPrintData(int groupIndex, string id, string value, TextProperty property);

        /// <summary>
        /// 为模板对象扩展设置值
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="value">值</param>
        /// <param name="font">字形属性</param>
        /// <returns></returns>
        bool SetExFontPrintData(string id, string value, FontProperty font);

        /// <summary>
        /// 为模板对象扩展设置值(用于组合模板)
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="value">值</param>
        /// <param name="groupIndex">组号</param>
        /// <param name="font">字形属性</param>
        /// <returns></returns>
        bool SetExFontPrintData(int groupIndex, string id, string value, FontProperty font);

        /// <summary>
        /// 为模板表格对象单个单元格设置值
        /// </summary>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        bool SetPrintTableData(int row, int column, string value);
        
        /// <summary>
        /// 为模板表格对象单个单元格设置值
        /// </summary>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        /// <param name="value">值</param>
        /// <param name="property">文本属性(该属性不支持TextMode属性的下拉框，需要用到该属性请使用SetPrintData(string id, string value))</param>
        /// <param name="font">字形属性</param>
        /// <returns></returns>
        bool SetExPrintTableData(int row, int column, string value, TextProperty property, FontProperty font);

        /// <summary>
        /// 为模板表格对象单个单元格设置值
        /// </summary>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        /// <param name="value">值</param>
        /// <param name="font">字形属性</param>
        /// <returns></returns>
        bool SetExFontPrintTableData(int row, int column, string value, FontProperty font);

        /// <summary>
        /// 为模板表格对象单个单元格设置值
        /// </summary>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        /// <param name="value">值</param>
        /// <param name="property">文本属性(该属性不支持TextMode属性的下拉框，需要用到该属性请使用SetPrintData(string id, string value))</param>
        /// <returns></returns>
        bool SetExTextPrintTableData(int row, int column, string value, TextProperty property);

        /// <summary>
        /// 为模板表格对象单个单元格设置值
        /// </summary>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        /// <param name="value">值</param>
        /// <param name="colSpan">合并列数</param>
        /// <returns></returns>
        bool SetPrintTableData(int row, int column, string value, int colSpan);

        /// <summary>
        /// 为模板表格对象单个单元格设置值
        /// </summary>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        /// <param name="value">值</param>
        /// <param name="property">文本属性(该属性不支持TextMode属性的下拉框，需要用到该属性请使用SetPrintData(string id, string value))</param>
        /// <param name="font">字形属性</param>
        /// <param name="colSpan">合并列数</param>
        /// <returns></returns>
        bool SetExPrintTableData(int row, int column, string value, TextProperty property, FontProperty font, int colSpan);

        /// <summary>
        /// 为模板表格对象单个单元格设置值
        /// </summary>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        /// <param name="value">值</param>
        /// <param name="font">字形属性</param>
        /// <param name="colSpan">合并列数</param>
        /// <returns></returns>
        bool SetExFontPrintTableData(int row, int column, string value, FontProperty font, int colSpan);

        /// <summary>
        /// 为模板表格对象单个单元格设置值
        /// </summary>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        /// <param name="value">值</param>
        /// <param name="property">文本属性(该属性不支持TextMode属性的下拉框，需要用到该属性请使用SetPrintData(string id, string value))</param>
        /// <param name="colSpan">合并列数</param>
        /// <returns></returns>
        bool SetExTextPrintTableData(int row, int column, string value, TextProperty property, int colSpan);

        /// <summary>
        /// 为模板表格表头部分单个单元格设置值
        /// </summary>
        /// <param name="index">列下标</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        bool SetPrintTableHeadData(int index, string value);

        /// <summary>
        /// 为模板表格表头部分单个单元格设置值
        /// </summary>
        /// <param name="index">列下标</param>
        /// <param name="value">值</param>
        /// <param name="property">文本属性</param>
        /// <returns></returns>
        bool SetPrintTableHeadData(int index, string value, TextProperty property);

        /// <summary>
        /// 获得打印对象的大小，输出参数为控件对象的宽高像素值,传入的数据可自行定义多个字符串
        /// </summary>
        /// <param name="id">打印对象ID</param>
        /// <param name="index">打印对象组号</param>
        /// <param name="width">重绘前的宽度</param>
        /// <param name="height">重绘前的高度</param>
        /// <returns>ture,成功;false,失败</returns>
        bool GetPrintIDSize(string id, int index, ref int width, ref int height);

        /// <summary>
        /// 设置打印对象的大小
        /// </summary>
        /// <param name="id">打印对象ID</param>
        /// <param name="index">打印对象组号</param>
        /// <param name="width">重绘后的宽度</param>
        /// <param name="height">重绘后的高度</param>
        /// <returns>ture,成功;false,失败</returns>
        bool SetPrintIDSize(string id, int index, int width, int height);

        /// <summary>
        /// 设置打印临时目录名
        /// </summary>
        /// <param name="dirName">目录名</param>
        void SetPrintTempDir(string dirName);

        /// <summary>
        /// 清理打印时产生的临时文件(包括目录)
        /// </summary>
        void ClearTempFile();

        /// <summary>
        /// 得到打印模板类型(true为行式模板；FALSE为页式模板)
        /// </summary>
        /// <returns></returns>
        int GetTemplateType();
        #endregion

        #region 用于页式打印的函数

        /// <summary>
        /// 预览打印模板
        /// </summary>
        /// <param name="name">模板文件名（模板名.xml）</param>
        /// <returns>成功返回true，失败返回false</returns>
        bool PreviewTemplate(string name);

        /// <summary>
        /// 预览打印模板
        /// </summary>
        /// <param name="name">模板文件名（模板名.xml）</param>
        /// <param name="owner">调用提示窗口</param>
        /// <returns>成功返回true，失败返回false</returns>
        bool PreviewTemplate(string name, Form owner);

        /// <summary>
        /// 打印模板
        /// </summary>
        /// <param name="name">模板文件名（模板名.xml）</param>
        /// <returns>成功返回true，失败返回false</returns>
        bool PrintTemplate(string name);

        /// <summary>
        /// 设置打印ID是否可以打印
        /// </summary>
        /// <param name="bPrint">是否打印，TRUE打印，FALSE禁止打印</param>
        /// <param name="id">对象ID</param>
        /// <param name="index">对象组号</param>
        /// <returns>true,成功；false失败</returns>
        bool SetIDIsPrint(bool bPrint, string id, int index);

        /// <summary>
        /// 为指定的模板控件对象设置值为空,用于重设值
        /// </summary>
        /// <param name="id">打印ID</param>
        /// <param name="index">组号</param>
        /// <returns>成功返回true，失败返回false</returns>
        bool ClearSetData(string id, int index);

        /// <summary>
        /// 设置表格表头空白行数
        /// </summary>
        /// <param name="heads">表格表头空白行数</param>
        /// <param name="cells">表格空白行数</param>
        /// <returns>成功返回true，失败返回false</returns>
        bool SetTableBlankCells(int heads, int cells);

        /// <summary>
        /// 设置表格表头重复绘制的行数
        /// </summary>
        /// <param name="heads">表格表头重复绘制的行数</param>
        /// <param name="cells">表格重复绘制的行数</param>
        /// <returns>成功返回true，失败返回false</returns>
        bool SetTableRepeatCells(int heads, int cells);

        /// <summary>
        /// 设置表格表头是否重复绘制
        /// </summary>
        /// <param name="bPrint">是否打印，TRUE打印，FALSE禁止打印</param>
        /// <returns></returns>
        bool SetRowPageTableHeadRepeat(bool bPrint);
        
        /// <summary>
        /// 设置表格表尾重复绘制的行数
        /// </summary>
        /// <param name="heads">表格表尾重复绘制的行数</param>
        /// <param name="cells">表格重复绘制的行数</param>
        /// <returns>成功返回true，失败返回false</returns>
        bool SetTableTailCells(int heads, int cells);

        /// <summary>
        /// 查找打印对象ID
        /// </summary>
        /// <param name="id">对象ID</param>
        /// <param name="index">对象组号</param>
        /// <returns>成功返回true，失败返回false</returns>
        bool FindPrintCtrlID(string id, int index);
        /// <summary>
        /// 添加单元格框线设置(ID,以分号分隔ID)(使用需要将表格边框线关闭)
        /// </summary>
        /// <param name="id">第一个单元格ID</param>
        /// <param name="start">开始行</param>
        /// <param name="end">结束行</param>
        void AddCellsLine(string id, int start, int end);

        /// <summary>
        /// 判断模板是否可以一页打印2份
        /// </summary>
        /// <param name="name">模板文件名（模板名.xml）</param>
        /// <returns>成功返回true，失败返回false</returns>
        bool IsOnePageDouble(string name);

        /// <summary>
        /// 判断模板是否支持组号
        /// </summary>
        /// <param name="name">模板文件名（模板名.xml）</param>
        /// <returns>成功返回true，失败返回false</returns>
        bool EnableGroupIndex(string name);

        /// <summary>
        /// 复用某些打印控件
        /// </summary>
        /// <param name="copyIndex">倍数（当大于等于1时可用）</param>
        /// <param name="total">模板中原有小组个数</param>
        /// <returns></returns>
        bool CopyPrintObjs(int copyIndex, int total);

        /// <summary>
        /// 判断打印ID控件是否已经被设置值
        /// </summary>
        /// <param name="id">指定ID</param>
        /// <param name="index">指定ID的索引值</param>
        /// <returns>如果被设置过或不存在，均返回true，而没有被设置到值，则返回false</returns>
        bool PrintCtrlIDHasSetDate(string id, int index);

        /// <summary>
        /// 判断打印机是否支持彩色
        /// </summary>
        /// <returns>如果支持则返回true，如果不支持则返回False</returns>
        bool IsSupportsColor();

        /// <summary>
        /// 判断打印机是否正在打印彩色
        /// </summary>
        /// <returns>如果是彩色则返回true,此时打印机支持彩色功能；如果是黑白则返回False</returns>
        bool IsColorPrinting();

        /// <summary>
        /// 把指定打印识读入模板
        /// </summary>
        /// <param name="name">文件名称（带路径）</param>
        /// <param name="pageSeries">是否是页式识读模板</param>
        /// <returns></returns>
        bool ReadNextTemplate(string name, bool pageSeries);
        /// <summary>
        /// 设置为一页双模式的标志位,如果是一页双打印的模板，在打印前要调用此函数,并在调用组的数据设置完成后再把设置为false
        /// </summary>
        /// <param name="value">ture:在打印的时候调用;false:打印完成后的调用</param>
        void SetOnePageTwoReport(bool value);

        /// <summary>
        /// 设置模板是否是双栏，指定栏中的值是否存在。
        /// </summary>
        /// <param name="name">模板名称</param>
        /// <returns></returns>
        bool IsDoubleColumn(string name);

        /// <summary>
        /// 调整打印点的微调偏移量
        /// </summary>
        /// <param name="deltaX">x轴方向微调偏移量，单位为像素点</param>
        /// <param name="deltaY">y轴方向微调偏移量，单位为像素点</param>
        void ReviseOffset(int deltaX, int deltaY);
        /// <summary>
        /// 得到模板中对应特殊印控件的个数
        /// </summary>
        /// <param name="objID">特殊对象的打印ID</param>
        /// <returns>特殊打印控件的个数，小于等于0是没有</returns>
        int GetSpecialObjectCountInTpl(string objID);

        /// <summary>
        /// 模板中的打印ID是都与正则表达式匹配
        /// </summary>
        /// <param name="regexStr">正则表达式</param>
        /// <returns>如果模板中有打印ID与正则表达较匹配，返回true，否则返回false</returns>
        bool IsMatchPrintId(string regexStr);

        /// <summary>
        /// 获取打印模板中表格的最大数据行数，不含表头。（不需要识读模板，本架构自动识读指定模板）
        /// </summary>
        /// <param name="tplFilename">模板文件名称（包敢路径）</param>
        /// <returns>返回表格的最大行数</returns>
        int GetTableRowsInTpl(string tplFilename);

        /// <summary>
        /// 设置任务是否打印是是页式打印，整个架构是页试模板打印。
        /// 不调用该函数，架构自动识读模板类型，跟根据模板类型判定，本架构可以处理不确定的页式打印和行式打印任务。
        /// 照成某些模板不能设值，调用该函数明确是页式打印任务，否则是行式打印任务
        /// </summary>
        /// <param name="isPagesSeries">true：页式打印任务；false：行式打印任务</param>
        void SetTaskPageSeriesFlag(bool isPagesSeries);

        /// <summary>
        /// 根据表格的列数和行数，表头的列数等内容，那列的长度等。计算这种内容需要多少张纸
        /// </summary>
        /// <param name="Filename">表格打印模板文件名称（含路径）</param>
        /// <param name="tableRows">表格数据行数，不是表格总行数</param>
        /// <param name="tableCols">表格列数</param>
        /// <param name="isRowHeadRepeat">表格表头是否重复出现</param>
        /// <param name="isColHeadRepeat">表头是否重复打印</param>
        /// <param name="colsHead">表头的列数</param>
        /// <returns>返回需要打印的页数</returns>
        int GetTotalPagesNumForPrintTable(string Filename, int tableRows, int tableCols, bool isRowHeadRepeat, bool isColHeadRepeat, int colsHead);
        /// <summary>
        ///  为指定打印控件的属性赋值，
        /// </summary>
        /// <param name="groupIndex">组号</param>
        /// <param name="id">控件的打印ID</param>
        /// <param name="propertyName">属性名称</param>
        /// <param name="value">属性值</param>
        /// <param name="index">当属性为数组时，传入指定项的索引值，如果属性不是数组时，可以不赋值</param>
        /// <returns>成功返回true，不成功返回false</returns>
        bool SetPrintPropertyValue(int groupIndex, string id, string propertyName, object value, object[] index);
        /// <summary>
        /// 返回是否要去掉打印机物理边界
        /// </summary>
        /// <returns></returns>
        bool IsRemovePrintHardMargin();
        /// <summary>
        /// 设置是否要去掉硬边界
        /// </summary>
        /// <param name="isRemove"></param>
        void SetRemovePrintHardMargin(bool isRemove);
        #endregion
    }
}
