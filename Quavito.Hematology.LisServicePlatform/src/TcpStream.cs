using System;
using System.Net.Sockets;
using System.IO;

namespace Quavito.Hematology.LisServicePlatform
  {
    /// <summary>
    /// Represents LIS TCP communication stream base class. All of the businesses around TCP/IP data communications are performed on it.
    /// </summary>
    public class TcpStream : LisStream
      {
        /// <summary>
        /// Initializes a new instance of the <see cref="TcpStream" /> class.
        /// </summary>
        /// <param name="srcLogger">The logger.</param>
        /// <param name="client">The TCP client.</param>
        public TcpStream(ILisLogger srcLogger, TcpClient client)
          : base(srcLogger)
          {
            // A client is required. Every operation reaches the socket through it.
            if (client == null)
              {
                throw new ArgumentNullException("client");
              }

            this.client = client;
            // Disables Nagle buffering on the socket so small protocol frames are sent
            // immediately.
            this.client.NoDelay = true;
            // The value is written through base so the override does not push it back to the
            // socket. This keeps the property equal to the socket's current send timeout.
            base.WriteTimeOut = this.client.Client.SendTimeout;
          }

        #region IControllableLisStream

        /// <summary>
        /// Gets or sets a value that specifies the amount of time will wait for sending a message before timing-out.
        /// </summary>
        /// <value>The amount of time, in milliseconds, a LIS communication stream will wait for sending a message before timing-out.</value>
        public override Int32 WriteTimeOut
          {
            get
              {
                return base.WriteTimeOut;
              }

            set
              {
                // An unchanged value returns early and skips the socket option call.
                if (this.WriteTimeOut == value)
                  {
                    return;
                  }

                // Any negative value is stored as -1, e.g. -5 becomes -1. For Socket.SendTimeout,
                // both 0 and -1 mean wait indefinitely.
                base.WriteTimeOut = (value < 0 ? -1 : value);
                this.client.Client.SendTimeout = this.WriteTimeOut;
              }
          }

        /// <summary>
        /// Gets a value indicating whether the connection of the LIS communication stream is alive.
        /// </summary>
        /// <value><c>true</c> if the connection is alive; otherwise, <c>false</c>.</value>
        public override Boolean IsAlive
          {
            // This call has side effects. It resets LastErrorCode to Success, and on every failure
            // path it sets State to Fault and LastErrorCode to StreamAbort.
            get
              {
                this.LastErrorCode = LisErrorCode.Success;
                Socket socket = this.client == null ? null : this.client.Client;
                if (socket == null || this.IsDisposed)
                  {
                    this.State = LisStreamState.Fault;
                    this.LastErrorCode = LisErrorCode.StreamAbort;
                    return false;
                  }

                try
                  {
                    // The socket is blocked on the Poll method until the specified microseconds interval has elapsed,
                    // an event is made or the connection fails.
                    if (!socket.Poll(1, SelectMode.SelectRead))
                      {
                        return true;
                      }

                    // Poll returned readable. Bytes waiting mean the connection is alive. Readable
                    // with nothing to read means the peer closed or reset the connection.
                    Int32 available = socket.Available;
                    if (available > 0)
                      {
                        return true;
                      }
                  }
                catch (NotSupportedException ex)
                  {
                    this.State = LisStreamState.Fault;
                    this.LastErrorCode = LisErrorCode.StreamAbort;
                    LisRecorder.RecordInfo(this.internalLogger, ex);
                    return false;
                  }
                catch (SocketException ex)
                  {
                    this.State = LisStreamState.Fault;
                    this.LastErrorCode = LisErrorCode.StreamAbort;
                    LisRecorder.RecordInfo(this.internalLogger, ex);
                    return false;
                  }
                catch (ObjectDisposedException ex)
                  {
                    this.State = LisStreamState.Fault;
                    this.LastErrorCode = LisErrorCode.StreamAbort;
                    LisRecorder.RecordInfo(this.internalLogger, ex);
                    return false;
                  }

                // Reached when the socket was readable but had no bytes available, so the
                // connection is treated as ended.
                this.State = LisStreamState.Fault;
                this.LastErrorCode = LisErrorCode.StreamAbort;
                return false;
              }
          }
        #endregion

        /// <summary>
        /// Gets the TCP client.
        /// </summary>
        /// <value>The TCP client.</value>
        internal TcpClient Client
          {
            get
              {
                return this.client;
              }
          }

        /// <summary>
        /// Reads a sequence of bytes from the LIS communication stream.
        /// </summary>
        /// <param name="buffer">The buffer where the data is stored.</param>
        /// <param name="offset">The byte offset.</param>
        /// <param name="size">The amount of bytes to be reading.</param>
        /// <param name="timeout">The amount of time, in milliseconds, to wait before the read operation times out.</param>
        /// <returns>
        /// The actual byte count read;
        /// <c>-1</c> indicates that the stream disconnected;
        /// <c>0</c> indicates no data available.
        /// </returns>
        public override Int32 Read(Byte[] buffer, Int32 offset, Int32 size, Int32 timeout)
          {
            // Results: a positive count is bytes received. 0 means nothing arrived before Poll or
            // Receive timed out. -1 means a null buffer, a disposed stream, or a broken
            // connection. A negative timeout makes Poll wait indefinitely.
            try
              {
                this.LastErrorCode = LisErrorCode.Success;
                if (buffer == null)
                  {
                    this.LastErrorCode = LisErrorCode.NullObject;
                    return -1;
                  }

                Socket socket = this.client == null ? null : this.client.Client;
                if (socket == null || this.IsDisposed)
                  {
                    // A disposed stream reports NullObject here, not StreamDisposed, and State is
                    // left unchanged.
                    this.LastErrorCode = LisErrorCode.NullObject;
                    LisRecorder.RecordInfo(this.internalLogger, "TcpStream.Read:stream is disposed.");
                    return -1;
                  }

                Int32 readCount = 0;
                SocketError se = SocketError.Success;
                if (!socket.Poll(timeout > -1 ? timeout * 1000 : -1, SelectMode.SelectRead))
                  {
                    return readCount;
                  }

                // This Receive overload reports socket errors through se instead of throwing
                // SocketException. Zero bytes after a readable Poll means the peer closed the
                // connection, unless se reports a timeout.
                readCount = socket.Receive(buffer, offset, size, SocketFlags.None, out se);
                if (readCount > 0)
                  {
                    return readCount;
                  }

                // A receive timeout is not a fault. It reports no data, the same as a Poll
                // timeout.
                if (se == SocketError.TimedOut)
                  {
                    return 0;
                  }

                this.State = LisStreamState.Fault;
                this.LastErrorCode = LisErrorCode.StreamAbort;
                return -1;
              }
            catch (SocketException ex)
              {
                // A thrown timeout is likewise not a fault.
                if (ex.SocketErrorCode == SocketError.TimedOut)
                  {
                    return 0;
                  }

                this.State = LisStreamState.Fault;
                // Other socket errors mark the fault with StreamDisposed, while IOException below
                // uses StreamAbort. All three handlers fall through to return -1.
                this.LastErrorCode = LisErrorCode.StreamDisposed;
                LisRecorder.RecordInfo(this.internalLogger, ex);
              }
            catch (System.ObjectDisposedException ex)
              {
                this.State = LisStreamState.Fault;
                this.LastErrorCode = LisErrorCode.StreamDisposed;
                LisRecorder.RecordInfo(this.internalLogger, ex);
              }
            catch (System.IO.IOException ex)
              {
                this.State = LisStreamState.Fault;
                this.LastErrorCode = LisErrorCode.StreamAbort;
                LisRecorder.RecordInfo(this.internalLogger, ex);
              }
            catch (Exception ex)
              {
                // Unexpected exceptions mark the fault and are rethrown to the caller rather than
                // mapped to -1.
                this.LastErrorCode = LisErrorCode.Unknown;
                this.State = LisStreamState.Fault;
                LisRecorder.RecordInfo(this.internalLogger, ex);
                throw;
              }

            // Only the SocketException, ObjectDisposedException and IOException handlers reach
            // this point.
            LisRecorder.RecordInfo(this.internalLogger, "TcpStream.Read:stream is aborted.");
            return -1;
          }

        /// <summary>
        /// Use for debug log.for VS Debug and NUnit Test.
        /// Write a value to the LIS communication stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        /// <returns>The LIS operation error code.</returns>
        public LisErrorCode WriteByteWithLog(Byte value)
          {
            // The byte is logged before the send, so it appears in the log even if the send fails.
            LisRecorder.RecordWriteData(this.internalLogger, new Byte[] { value }, 0, 1);
            return this.WriteByte(value);
          }

        /// <summary>
        /// Writes the specified bytes to the LIS communication stream.
        /// </summary>
        /// <param name="value">The byte to write.</param>
        /// <returns>The LIS operation error code.</returns>
        public override LisErrorCode WriteByte(Byte value)
          {
            // Returns Success, NullObject when the socket is gone or the stream is disposed,
            // StreamAbort on socket or I/O errors, and StreamDisposed if the socket was disposed
            // during the call. Other exceptions set Fault and are rethrown.
            try
              {
                this.LastErrorCode = LisErrorCode.Success;
                Socket client = this.client.Client;
                if (client != null && !this.IsDisposed)
                  {
                    client.Send(new Byte[] { value }, SocketFlags.None);
                    return LisErrorCode.Success;
                  }

                this.LastErrorCode = LisErrorCode.NullObject;
                LisRecorder.RecordInfo(this.internalLogger, "TcpStream.WriteByte:stream is disposed.");
                return this.LastErrorCode;
              }
            catch (SocketException ex)
              {
                this.State = LisStreamState.Fault;
                LisRecorder.RecordInfo(this.internalLogger, ex);
                this.LastErrorCode = LisErrorCode.StreamAbort;
                return this.LastErrorCode;
              }
            catch (System.IO.IOException ex)
              {
                this.State = LisStreamState.Fault;
                LisRecorder.RecordInfo(this.internalLogger, ex);
                this.LastErrorCode = LisErrorCode.StreamAbort;
                return this.LastErrorCode;
              }
            catch (ObjectDisposedException ex)
              {
                // Unlike the other failures, a disposed socket leaves State unchanged.
                LisRecorder.RecordInfo(this.internalLogger, ex);
                this.LastErrorCode = LisErrorCode.StreamDisposed;
                return LisErrorCode.StreamDisposed;
              }
            catch (Exception ex)
              {
                this.State = LisStreamState.Fault;
                this.LastErrorCode = LisErrorCode.Unknown;
                LisRecorder.RecordInfo(this.internalLogger, ex);
                throw;
              }
          }

        /// <summary>
        /// Writes the specified bytes to the LIS communication stream.
        /// </summary>
        /// <param name="buffer">The buffer of the data.</param>
        /// <param name="offset">The byte offset.</param>
        /// <param name="size">The amount of bytes to be writen.</param>
        /// <returns>The LIS operation error code.</returns>
        public override LisErrorCode Write(Byte[] buffer, Int32 offset, Int32 size)
          {
            // Same error mapping as WriteByte, plus NullObject for a null buffer.
            try
              {
                this.LastErrorCode = LisErrorCode.Success;
                if (buffer == null)
                  {
                    this.LastErrorCode = LisErrorCode.NullObject;
                    return this.LastErrorCode;
                  }

                Socket client = this.client.Client;
                if (client != null && !this.IsDisposed)
                  {
                    client.Send(buffer, offset, size, SocketFlags.None);
                    return LisErrorCode.Success;
                  }

                this.LastErrorCode = LisErrorCode.NullObject;
                LisRecorder.RecordInfo(this.internalLogger, "TcpStream.Write:stream is disposed.");
                return this.LastErrorCode;
              }
            catch (SocketException ex)
              {
                this.State = LisStreamState.Fault;
                LisRecorder.RecordInfo(this.internalLogger, ex);
                this.LastErrorCode = LisErrorCode.StreamAbort;
                return this.LastErrorCode;
              }
            catch (System.IO.IOException ex)
              {
                this.State = LisStreamState.Fault;
                LisRecorder.RecordInfo(this.internalLogger, ex);
                this.LastErrorCode = LisErrorCode.StreamAbort;
                return this.LastErrorCode;
              }
            catch (ObjectDisposedException ex)
              {
                LisRecorder.RecordInfo(this.internalLogger, ex);
                this.LastErrorCode = LisErrorCode.StreamDisposed;
                return LisErrorCode.StreamDisposed;
              }
            catch (Exception ex)
              {
                this.State = LisStreamState.Fault;
                this.LastErrorCode = LisErrorCode.Unknown;
                LisRecorder.RecordInfo(this.internalLogger, ex);
                throw;
              }
          }

        /// <summary>
        /// Releases all resources used by this instance.
        /// </summary>
        protected override void OnClose()
          {
            // The field is set to null before Close, so this client is closed only once. It runs
            // under SyncObject from Dispose(Boolean).
            TcpClient tcpClient = this.client;
            this.client = null;
            if (tcpClient != null)
              {
                tcpClient.Close();
              }
          }
        #region Internal Variables

        /// <summary>
        /// TCP client object to hos the TCP connection
        /// </summary>
        private TcpClient client;

        #endregion
      }
  }
