namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 短连接作业处理
    /// </summary>
    /// <param name="connectException">连车失败的异常</param>
    public delegate void ShortConnectionTcpWorkerAction(ShortConnectionTcpWorkerEntry entry, System.Exception connectException);
}
