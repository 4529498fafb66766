using System;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 表示空的LIS流。
    /// </summary>
    public class EmptyLisStream : LisDebugableObject, IControllableLisStream
    {
        #region 构造函数

        /// <summary>
        /// 创建新的EmptyLisStream实例。
        /// </summary>
        public EmptyLisStream(ILisLogger srcLogger)
            : base(srcLogger)
        {
            // A new instance starts in LisStreamState.None and never reports IsAlive.
            syncobject = new object();
            state = LisStreamState.None;
        }

        /// <summary>
        /// 析构函数。
        /// </summary>
        ~EmptyLisStream()
        {
            Dispose(false);
        }
        #endregion

        #region ILisStream 成员

        private readonly object syncobject;

        /// <summary>
        /// 同步访问的对象。
        /// </summary>
        public object SyncObject { get { return syncobject; } }
        /// <summary>
        /// 写入超时。
        /// </summary>
        public virtual int WriteTimeOut { get; set; }
        /// <summary>
        /// 先发不等待。
        /// </summary>
        public virtual bool NoDelay { get; set; }
        /// <summary>
        /// 是否创建。
        /// </summary>
        public virtual bool IsAlive { get { return false; } }

        /// <summary>
        /// 读取数据。
        /// </summary>
        /// <param name="buffer">消息。</param>
        /// <param name="offset">偏移。</param>
        /// <param name="size">长度。</param>
        /// <param name="timeout">超时。</param>
        /// <returns>已读取的长度。</returns>
        public virtual int Read(byte[] buffer, int offset, int size, int timeout)
        {
            // Reading always fails. The -1 return marks failure rather than zero bytes read, and
            // LastErrorCode is set to StreamDisposed.
            LastErrorCode = LisErrorCode.StreamDisposed;

            return -1;
        }

        /// <summary>
        /// 写入数据。
        /// </summary>
        /// <param name="buffer">数据。</param>
        /// <param name="offset">偏移。</param>
        /// <param name="size">数据。</param>
        /// <returns>错误代码。</returns>
        public virtual LisErrorCode Write(byte[] buffer, int offset, int size)
        {
            // Every write reports StreamDisposed, whatever the arguments, and no bytes are
            // consumed.
            LastErrorCode = LisErrorCode.StreamDisposed;

            return LastErrorCode;
        }

        /// <summary>
        /// 写入一个字节。
        /// </summary>
        /// <param name="value">值。</param>
        /// <returns>结果－成功请转到Success。</returns>
        public virtual LisErrorCode WriteByte(byte value)
        {
            // Behaves like Write: StreamDisposed is both stored and returned.
            LastErrorCode = LisErrorCode.StreamDisposed;

            return LastErrorCode;
        }
        #endregion

        #region IControllableLisStream 成员

        private bool isdisposed;

        /// <summary>
        /// 获取或设置是否自动释放标识。
        /// </summary>
        public bool IsAutoDispose { get; set; }

        /// <summary>
        /// 获取是否已经释放标识。
        /// </summary>
        public bool IsDisposed { get { return isdisposed; } }

        #endregion

        #region 上层调用
        private LisStreamState state;

        /// <summary>
        /// 获取或设置LIS流的状态。
        /// </summary>
        public LisStreamState State { get { return state; } set { state = value; } }

        /// <summary>
        /// 获取上次操作时的错误代码。
        /// </summary>
        public LisErrorCode LastErrorCode { get; protected set; }

        #endregion

        #region 实现Dispose
        /// <summary>
        /// 释放当前对象。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already run, so the finalizer is suppressed to stop Dispose(false)
            // running again.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region 实现
        /// <summary>
        /// 处理关闭操作。
        /// </summary>
        protected virtual void OnClose()
        {
        }

        private void Dispose(bool disposing)
        {

        }
        #endregion
    }
}
