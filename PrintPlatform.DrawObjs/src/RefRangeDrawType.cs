/*
 * Chooses how a reference range is rendered alongside its text.
 */
namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 参考范围的绘制方式：只画文字、只画图形，或图形位于文字前、中、后
    /// </summary>
    public enum RefRangeDrawType
    {
        TextOnly,
        GraphicOnly,
        GraphicInFront,
        GraphicAtCenter,
        GraphicAfterText
    }
}
