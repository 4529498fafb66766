namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 操作动作
    /// </summary>
    public enum OptAct
    {
        /// <summary>
        /// 开始
        /// </summary>
        Start,

        /// <summary>
        /// 停止
        /// </summary>
        Stop
    }
}
