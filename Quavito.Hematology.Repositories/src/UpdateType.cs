namespace Quavito.Hematology.Repositories
{
    /// <summary>
    /// 数据库记录更改类型
    /// </summary>
    public enum UpdateType
    {
        /// <summary>
        /// 无动作
        /// </summary>
        None,
        /// <summary>
        /// 更新
        /// </summary>
        Update,
        /// <summary>
        /// 删除
        /// </summary>
        Delete,
        /// <summary>
        /// 添加
        /// </summary>
        Add
    }
}
