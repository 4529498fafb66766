/*
 * Contract for reloading control text by language; no language is passed in.
 */
namespace PrintPlatform.Common
{
    public interface ILocalizable
    {
        #region 多语言_加载控件
        /// <summary>
        /// 按照语言显示控件信息
        /// </summary>
        void LoadCtrlsText();
        #endregion
    }
}
