using System;

namespace Quavito.Hematology.LisServicePlatform
  {
    /// <summary>
    /// Represents LIS communication stream base class. All of the businesses around data communications are performed on it.
    /// </summary>
    public class LisStream : LisDebugableObject, IControllableLisStream
      {
        /// <summary>
        /// Initializes a new instance of the <see cref="LisStream" /> class.
        /// </summary>
        /// <param name="srcLogger">The logger.</param>
        public LisStream(ILisLogger srcLogger)
          : base(srcLogger)
          {
            // The lock object is created first because both the State setter and Dispose(Boolean)
            // lock on it, including when Dispose runs from the finalizer.
            this.syncobject = new object();
            // A new stream starts in None. From None the State setter accepts any value until the
            // stream is disposed.
            this.state = LisStreamState.None;
          }

        /// <summary>
        /// Finalizes an instance of the <see cref="LisStream" /> class.
        /// </summary>
        ~LisStream()
          {
            // The finalizer passes false. Dispose(Boolean) still runs OnClose at most once and
            // resets State to None.
            this.Dispose(false);
          }

        #region IControllableLisStream

        /// <summary>
        /// Gets the sync root object used for accessing LIS communication stream.
        /// </summary>
        /// <value>The sync root object used for accessing LIS communication stream.</value>
        public object SyncObject
          {
            get
              {
                return this.syncobject;
              }
          }

        /// <summary>
        /// Gets or sets a value that specifies the amount of time a LIS communication stream will wait for sending a message before timing-out.
        /// </summary>
        /// <value>The amount of time, in milliseconds, a LIS communication stream will wait for sending a message before timing-out.</value>
        public virtual Int32 WriteTimeOut { get; set; }

        /// <summary>
        /// Gets or sets a value that indicates whether to disable the buffering, that is whether to send a message immediately upon request.
        /// </summary>
        /// <value><c>true</c> if send a message immediately upon request; otherwise, <c>false</c>.</value>
        public virtual Boolean NoDelay { get; set; }

        /// <summary>
        /// Gets a value indicating whether the connection of the LIS communication stream is alive.
        /// </summary>
        /// <value><c>true</c> if the connection is alive; otherwise, <c>false</c>.</value>
        public virtual Boolean IsAlive
          {
            get
              {
                // The base stream has no connection, so it never reports alive. Transport
                // subclasses override this.
                return false;
              }
          }

        /// <summary>
        /// Gets or sets a value indicating whether whether to automatically dispose the LIS communication stream
        /// when the LIS service terminated.
        /// </summary>
        /// <value><c>true</c> if automatically dispose the LIS communication stream; otherwise, <c>false</c>.</value>
        public Boolean IsAutoDispose { get; set; }

        /// <summary>
        /// Gets a value indicating whether whether the LIS communication stream been disposed.
        /// </summary>
        /// <value><c>true</c> if the instance disposed; otherwise, <c>false</c>.</value>
        public Boolean IsDisposed
          {
            get
              {
                return this.isdisposed;
              }
          }

        /// <summary>
        /// Gets or sets the state of the LIS communication stream.
        /// </summary>
        /// <value>The state of the LIS communication stream.</value>
        public LisStreamState State
          {
            get
              {
                return this.state;
              }

            // Transition rules. From None, any value is accepted unless the stream is disposed;
            // once Dispose has reset the state to None, it stays None. From Fault, only None is
            // accepted, so a fault sticks until it is cleared or the stream is disposed. From any
            // other state, the new value is taken as given.
            set
              {
                lock (this.syncobject)
                  {
                    // The current state is read under the same lock, so concurrent setters apply
                    // their transitions one at a time.
                    switch (this.State)
                      {
                      case LisStreamState.None:
                        {
                          this.state = this.isdisposed ? this.state : value;
                        }

                        break;

                      case LisStreamState.Fault:
                        {
                          if (value == LisStreamState.None)
                            {
                              this.state = value;
                            }
                        }

                        break;

                      default:
                        {
                          this.state = value;
                        }

                        break;
                      }
                  }
              }
          }
        #endregion

        #region Stream Control methods

        /// <summary>
        /// Gets or sets the last LIS operation error code.
        /// </summary>
        /// <value>The last LIS operation error code.</value>
        public LisErrorCode LastErrorCode { get; protected set; }

        /// <summary>
        /// Reads a sequence of bytes from the LIS communication stream.
        /// </summary>
        /// <param name="buffer">The buffer where the data is stored.</param>
        /// <param name="offset">The byte offset.</param>
        /// <param name="size">The amount of bytes to be reading.</param>
        /// <param name="timeout">The amount of time, in seconds, to wait before the read operation times out.</param>
        /// <returns>
        /// The actual read length in bytes;
        /// <c>-1</c> indicates that the stream disconnected;
        /// <c>0</c> indicates no data available.
        /// </returns>
        public virtual Int32 Read(Byte[] buffer, Int32 offset, Int32 size, Int32 timeout)
          {
            // With no transport, a read reports -1 with StreamDisposed, so callers handle it like
            // a closed stream.
            this.LastErrorCode = LisErrorCode.StreamDisposed;
            return -1;
          }

        /// <summary>
        /// Writes the specified bytes to the LIS communication stream.
        /// </summary>
        /// <param name="buffer">The buffer of the data.</param>
        /// <param name="offset">The byte offset.</param>
        /// <param name="size">The amount of bytes to be writen.</param>
        /// <returns>The LIS operation error code.</returns>
        public virtual LisErrorCode Write(Byte[] buffer, Int32 offset, Int32 size)
          {
            // With no transport, writes always fail with StreamDisposed.
            this.LastErrorCode = LisErrorCode.StreamDisposed;
            return this.LastErrorCode;
          }

        /// <summary>
        /// Writes the specified data to the stream.
        /// </summary>
        /// <param name="value">The data to write.</param>
        /// <returns>The LIS operation error code.</returns>
        public virtual LisErrorCode WriteByte(Byte value)
          {
            // Same as Write: no transport, so this always fails with StreamDisposed.
            this.LastErrorCode = LisErrorCode.StreamDisposed;
            return this.LastErrorCode;
          }

        /// <summary>
        /// Releases all resources used by this instance.
        /// </summary>
        public void Dispose()
          {
            this.Dispose(true);
            // Explicit disposal already ran OnClose, so the finalizer is suppressed. The
            // isdisposed flag would stop a second OnClose anyway.
            System.GC.SuppressFinalize(this);
          }

        /// <summary>
        /// Override to release the transport. It is called at most once, under SyncObject, whether
        /// disposal came from Dispose() or from the finalizer.
        /// </summary>
        protected virtual void OnClose()
          {
          }
        #endregion

        #region Private Methods

        /// <summary>
        /// Releases all resources used by this instance.
        /// </summary>
        /// <param name="disposing">Indicate whether it is called by Dispose or Gc</param>
        private void Dispose(Boolean disposing)
          {
            // The lock makes concurrent Dispose calls serialize, so only the first one runs
            // OnClose.
            lock (this.syncobject)
              {
                try
                  {
                    if (!this.isdisposed)
                      {
                        // The flag is set before OnClose, so if OnClose throws it is not retried
                        // on a later Dispose.
                        this.isdisposed = true;

                        this.OnClose();
                      }
                  }
                finally
                  {
                    // This is in finally so State returns to None even if OnClose throws. Fault
                    // accepts None, so a fault is cleared too. Re-entering the lock inside the
                    // setter is allowed because Monitor locks are reentrant.
                    this.State = LisStreamState.None;
                  }
              }
          }
        #endregion

        #region Internal Variables
        /// <summary>
        /// The sync root object used for accessing LIS communication stream
        /// </summary>
        private readonly Object syncobject;

        /// <summary>
        /// Indicates whether the LIS communication stream is disposed.
        /// </summary>
        private Boolean isdisposed;

        /// <summary>
        /// Represent the state of the LIS communication stream.
        /// </summary>
        private LisStreamState state;

        #endregion
      }
  }
