/*
 * Carries the values for inserting a table as plain public fields, with no range checks.
 */
namespace CustomPrintTemplate
{
    /// <summary>
    /// 插入表格的参数，单位毫米：左上角位置、宽、高、列数
    /// </summary>
    public class TablePara
    {
        public int srcX;
        public int srcY;
        public int width;
        public int height;
        public int column;
    }
}
