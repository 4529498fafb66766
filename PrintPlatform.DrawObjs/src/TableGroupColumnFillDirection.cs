/*
 * Order in which a group column's data cells are filled.
 */
namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 分组列的数据填充方向
    /// </summary>
    public enum TableGroupColumnFillDirection
    {
        TopToBottom,
        LeftToRight
    }
}
