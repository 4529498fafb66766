/*
 * Text box kinds numbered from 0, with Edit as 0 and Table_Cell as 3.
 */
namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 文本框类型：Edit为绑定数据的正文，Fix为固定文本（标签），Title为标题，Table_Cell为表格单元
    /// </summary>
    public enum TextType
    {
        Edit = 0,
        Fix,
        Title,
        Table_Cell
    }
}
