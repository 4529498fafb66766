namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 可切换的界面
    /// </summary>
    public interface ISwitchable
    {
        /// <summary>
        /// 是否允许离开
        /// </summary>
        /// <returns>允许返回true,否则返回false</returns>
        bool CanLeave();
    }
}
