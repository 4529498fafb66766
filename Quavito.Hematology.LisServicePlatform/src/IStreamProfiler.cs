namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 这是一个Stream诊断接口。它声明了Stream类必须保留的对外可见方法。这些方法用于Stream的侦听目的
    /// </summary>
    public interface IStreamProfiler
    {
        /// <summary>
        /// Notify profiler that stream will send a useless byte.
        /// </summary>
        void NotifyStreamSendByte(ref byte b);

        /// <summary>
        /// Notify profiler that stream is reading byte data
        /// </summary>
        /// <param name="data">target byte after reading</param>
        /// <param name="offset">data offset</param>
        /// <param name="readByteCount">reading byte count</param>
        void NotifyStreamRead(byte[] data, int offset, int readByteCount);
    }
}
