/*
 * Declares the two orientations, horizontal or vertical, for rotating text.
 */
namespace PrintPlatform.TemplateManager
{
    /// <summary>
    /// 文本旋转方向
    /// </summary>
    public enum Direction
    {
        Horizontal,
        Vertical
    }
}
