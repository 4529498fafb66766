namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 这是一个Stream的接口
    /// </summary>
    public interface ILisStream : ILisDebugableObject
    {
        /// <summary>
        /// 获得Stream是否已被绝对禁用
        /// </summary>
        bool IsDisposed { get; }

        /// <summary>
        /// The write timeout is set here once, while Read takes its timeout on each call.
        /// </summary>
        int WriteTimeOut { get; set; }

        /// <summary>
        /// Tcp Socket的NoDelay属性,default value is false
        /// </summary>
        bool NoDelay { get; set; }

        bool IsAlive { get; }

        /// <summary>
        /// Write and WriteByte return their code, but Read returns a byte count, so LastErrorCode
        /// is how a failed read can be reported.
        /// </summary>
        LisErrorCode LastErrorCode { get; }

        /// <summary>
        /// 从流收取数据
        /// </summary>
        /// <param name="offset">偏移量</param>
        /// <param name="size">预计读取数量</param>
        /// <param name="timeout">超时值</param>
        /// <returns>实际读取的字节</returns>
        int Read(byte[] buffer, int offset, int size, int timeout);

        /// <summary>
        /// 向流写入数据
        /// </summary>
        /// <param name="value">待写入数据</param>
        /// <returns>如果成功，LisErrorCode.Success</returns>
        LisErrorCode WriteByte(byte value);

        /// <summary>
        /// 向流写入数据
        /// </summary>
        /// <param name="buffer">待写入数据</param>
        /// <param name="offset">流偏移量</param>
        /// <param name="size">预计写入数量</param>
        /// <returns>如果成功，LisErrorCode.Success</returns>
        LisErrorCode Write(byte[] buffer, int offset, int size);
    }
}
