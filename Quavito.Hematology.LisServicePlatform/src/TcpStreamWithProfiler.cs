using System;
using System.Net.Sockets;
using System.Linq;
using Quavito.Hematology.Utility;

#region Class TcpStreamWithProfiler
namespace Quavito.Hematology.LisServicePlatform
  {
    /// <summary>
    /// Represents LIS TCP communication stream with a profiler.
    /// </summary>
    public class TcpStreamWithProfiler : TcpStream
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TcpStreamWithProfiler" /> class.
        /// </summary>
        /// <param name="srcProfiler">The profiler.</param>
        /// <param name="srcLogger">The logger.</param>
        /// <param name="srcClient">The TCP client.</param>
        public TcpStreamWithProfiler(IStreamProfiler srcProfiler, ILisLogger srcLogger, TcpClient srcClient)
          : base(srcLogger, srcClient)
          {
            // The profiler may be null. In that case every notification is skipped and the stream
            // behaves like TcpStream.
            this.profiler = srcProfiler;
          }
        #endregion

        #region TcpStream Override

        /// <summary>
        /// Writes the specified bytes to the LIS communication stream.
        /// </summary>
        /// <param name="value">The byte to write.</param>
        /// <returns>The LIS operation error code.</returns>
        public override LisErrorCode WriteByte(Byte value)
          {
            // The profiler receives the byte by reference before sending and may replace it.
            // Whatever value it leaves is what goes to the socket.
            this.NotifyWriteByte(ref value);
            return base.WriteByte(value);
          }

        /// <summary>
        /// Reads a sequence of bytes from the LIS communication stream.
        /// </summary>
        /// <param name="buffer">The buffer where the data is stored.</param>
        /// <param name="offset">The byte offset.</param>
        /// <param name="size">The amount of bytes to be reading.</param>
        /// <param name="timeout">The amount of time, in seconds, to wait before the read operation times out.</param>
        /// <returns>
        /// The actual byte count read;
        /// <c>-1</c> indicates that the stream disconnected;
        /// <c>0</c> indicates no data available.
        /// </returns>
        public override Int32 Read(Byte[] buffer, Int32 offset, Int32 size, Int32 timeout)
          {
            // The profiler is notified after every read that returns, including 0 and -1 results.
            // It must therefore accept a non-positive readCount. If the base read rethrows, no
            // notification is made.
            Int32 readCount = base.Read(buffer, offset, size, timeout);
            this.NotifyRead(buffer, offset, readCount);
            return readCount;
          }
        #endregion

        #region Private Method

        /// <summary>
        /// Notifies the profiler before a byte written to the stream.
        /// </summary>
        /// <param name="value">The value.</param>
        private void NotifyWriteByte(ref Byte value)
          {
            // The field is read once into a local, so the null check and the call use the same
            // reference.
            IStreamProfiler profileVar = this.profiler;
            if (profileVar != null)
              {
                profileVar.NotifyStreamSendByte(ref value);
              }
          }

        /// <summary>
        /// Notifies the profiler after a read from the stream.
        /// </summary>
        /// <param name="buffer">The buffer where holds the data.</param>
        /// <param name="offset">The offset of the buffer.</param>
        /// <param name="readCount">The actually byte count of the buffer.</param>
        private void NotifyRead(Byte[] buffer, Int32 offset, Int32 readCount)
          {
            IStreamProfiler profileVar = this.profiler;
            if (profileVar != null)
              {
                profileVar.NotifyStreamRead(buffer, offset, readCount);
              }
          }

        #endregion

        #region Internal Variables

        /// <summary>
        /// The stream profiler.
        /// </summary>
        private IStreamProfiler profiler;

        #endregion
    }
}
#endregion
