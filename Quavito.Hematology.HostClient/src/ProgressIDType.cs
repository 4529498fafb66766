namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 进度ID
    /// </summary>
    public enum ProgressIDType
    {
        /// <summary>
        /// 改变下个样本编号
        /// </summary>
        ChangingNextSampleNo = 0x00
    }
}
