namespace CustomPrintTemplate
{
    /// <summary>
    /// 插入的表格：表格属性和单元格由DrawTableProperty保存
    /// </summary>
    class DrawTable
    {
    }
}
