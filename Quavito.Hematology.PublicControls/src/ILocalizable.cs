namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 控件支持多语言显示
    /// </summary>
    public interface ILocalizable
    {
        /// <summary>
        /// 硬加载控件封闭的文本元素
        /// </summary>
        void LoadCtrlsText();
    }
}
