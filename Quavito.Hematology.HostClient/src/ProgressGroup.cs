namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 工作进度小组ID
    /// </summary>
    public enum ProgressGroup
    {
        /// <summary>
        /// 默认标准小组，用于标识非常规的工作，其一般不需要相v干预操作。故本小组不能暂停或继续(或取消)
        /// </summary>
        Default = 0x00,

        /// <summary>
        /// 主机相关通信小组，该小组可能包括多个相关的进度，由于其有关连，应该一起的暂停或继续
        /// </summary>
        Host = 0x01
    }
}
