/*
 * Chooses how DrawPicRect.GetImageRect sizes a picture inside its frame.
 */
namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 图片显示方式：Normal拉伸铺满区域，Zoom保持比例并按对齐方式放置
    /// </summary>
    public enum PictureMode
    {
        Normal,
        Zoom
    }
}
