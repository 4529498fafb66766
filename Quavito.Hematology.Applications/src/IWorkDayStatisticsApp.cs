namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 工作日统计应用
    /// </summary>
    public interface IWorkDayStatisticsApp
    {
        /// <summary>
        /// 初始化
        /// </summary>
        void Init();

        /// <summary>
        /// 反初始化
        /// </summary>
        void Uninit();
    }
}
