namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 配制面板接口
    /// </summary>
    public interface ISettingPanel
    {
        /// <summary>
        /// 验证编辑状态是否合法
        /// </summary>
        /// <param name="showTips">是否显示验证提示</param>
        /// <returns>如果合法、无修改、不需要验证返回true，否则为false</returns>
        bool ValidateEdit(bool showTips);

        /// <summary>
        /// 保存编辑结果
        /// </summary>
        /// <returns></returns>
        bool Save();
    }
}
