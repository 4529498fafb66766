namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 翻页面板
    /// </summary>
    public interface ITabPanel
    {
        /// <summary>
        /// 获取一个翻页面板是否是第一页
        /// </summary>
        bool IsTopPage
        {
            // Get-only: a panel reports its own position and callers cannot set it.
            get;
        }
    }
}
