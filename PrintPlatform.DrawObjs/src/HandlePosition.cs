/*
 * Numbers the eight resize handles 1 to 8, clockwise from the top-left corner, so a default value
 * of 0 matches no handle.
 */
namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 拉伸层次过程中可能出现的鼠标位置
    /// </summary>
    public enum HandlePosition : int
    {
        LeftTop = 1,
        TopCenter = 2,
        RightTop = 3,
        RightCenter = 4,
        RightBottom = 5,
        BottomCenter = 6,
        LeftBottom = 7,
        LeftCenter = 8
    }
}
