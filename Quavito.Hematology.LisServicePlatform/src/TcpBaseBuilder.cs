/*
 * Hands callers one shared TCP stream at a time and replaces it when it dies, leaving the socket
 * work to subclasses through OnBeginConnect and OnClose. A subclass fills curStream and sets the
 * manual-reset streamWaiter. Build waits on that handle and claims the stream by switching it from
 * Idel to Work under the stream's own lock; otherwise it disposes the stream and asks for a new
 * connection. Detroy takes a claimed stream back or tears it down. A CoolDownTimer gates
 * DoBeginConnect, and a static reference-counted port table lets client connects reject local
 * ports that any undisposed builder was created with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
    public class TcpBaseBuilder : LisDebugableObject, IStreamBuilder
    {
        #region type define
        #endregion type define

        #region static fields
        /// <summary>
        /// One-byte buffer, shared by all instances, that IsConnected probes read into.
        /// </summary>
        private static readonly byte[]                              PeekBuffer                                = new byte[1];
        /// <summary>
        /// Maps each port to the number of undisposed builders created with it; every access locks
        /// the dictionary itself.
        /// </summary>
        private static readonly Dictionary<int, int>                ClientForbiddenPorts                      = new Dictionary<int, int>();
        #endregion static fields

        #region properties
        private readonly object                             syncObject;
        private bool                                        isDisposed;
        /// <summary>
        /// The single stream this builder hands out. It is null until a subclass publishes one and
        /// again whenever the stream is dropped, and every write to it happens under syncObject.
        /// </summary>
        private TcpStream                                   curStream;
        /// <summary>
        /// True while a subclass has an accept or connect pending, so that OnBeginConnect does not
        /// start a second one.
        /// </summary>
        private bool                                        isConnectCreating;
        /// <summary>
        /// Manual-reset handle that is set when a stream is published and reset whenever curStream
        /// is cleared; Build blocks on it.
        /// </summary>
        private EventWaitHandle                             streamWaiter;
        /// <summary>
        /// Created with the configured reconnect timeout. DoBeginConnect goes ahead only when
        /// CheckReady returns true, and CoolDown is called after each attempt and on the paths that
        /// drop a stream.
        /// </summary>
        private CoolDownTimer                               connectCoolDownTimer = new CoolDownTimer(LisConfiguration.Instance.ReconnectTimeout);
        #endregion properties

        #region constructors, finializer
        protected TcpBaseBuilder(ILisLogger srcLogger, string strIP, int port)
            : base(srcLogger)
        {
            IPAddress ipAddress = null;
            // A null or empty IP becomes IPAddress.Any. A non-empty string that does not parse is
            // logged and throws InvalidOperationException before any field is set or the port is
            // registered.
            if (string.IsNullOrEmpty(strIP))
            {
                ipAddress = IPAddress.Any;
            }
            else if (!IPAddress.TryParse(strIP, out ipAddress))
            {
                LisRecorder.RecordInfo(this.internalLogger, "TcpBaseBuilder:IP={0} is invalid.", strIP);
                throw new System.InvalidOperationException();
            }

            this.syncObject = new object();
            this.streamWaiter = new EventWaitHandle(false, EventResetMode.ManualReset);
            this.Address = ipAddress;
            this.Port = port;

            // Registers the port in the shared table so that IsForbiddenPort reports it until
            // Dispose unregisters it.
            this.AddPortToForbidddenPort();
        }

        ~TcpBaseBuilder()
        {
            // syncObject is null only if the constructor threw before assigning it, and such an
            // object has nothing to release.
            if (this.syncObject == null)
            {
                return;
            }

            this.Dispose(false);
        }
        #endregion constructors, finializer

        #region public properites
        public LisErrorCode LastErrorCode { get; protected set; }
        public IPAddress Address { get; protected set; }
        public int Port { get; private set; }
        #endregion public properites

        #region protected properites
        public bool IsDisposed
        {
            get { return this.isDisposed; }
        }

        /// <summary>
        /// This method is used for unit test, don not call it in code except of test scripts.
        /// </summary>
        public IControllableLisStream CurStreamInternal
        {
            get { return this.curStream; }
        }

        protected object SyncObject
        {
            get { return this.syncObject; }
        }

        protected bool IsConnectCreating
        {
            get { return this.isConnectCreating; }
            set { this.isConnectCreating = value; }
        }

        protected EventWaitHandle StreamWaiter
        {
            get { return this.streamWaiter; }
        }

        protected TcpStream CurStream
        {
            get { return this.curStream; }
            set { this.curStream = value; }
        }
        #endregion protected properites

        #region public methods
        public void Start()
        {
            this.DoBeginConnect();
        }

        public IControllableLisStream Build(int timeout)
        {
            TcpStream curStream = this.curStream;
            // Re-reads curStream under the lock so the snapshot agrees with threads that publish
            // or drop the stream.
            lock (this.syncObject)
            {
                curStream = this.curStream;
            }

            this.connectCoolDownTimer.CheckReady();
            // With no stream yet, a connection is requested before waiting; the cool-down timer
            // may turn this request into a no-op.
            if (curStream == null)
            {
                this.DoBeginConnect();
            }

            // Waits up to timeout milliseconds for a published stream; on a timeout it returns
            // null and changes nothing.
            bool isTimeout = !this.streamWaiter.WaitOne(timeout);
            if (isTimeout)
            {
                return null;
            }

            lock (this.syncObject)
            {
                // If curStream is gone despite the signal, the handle is reset so later Build
                // calls wait for the next published stream.
                if (this.curStream != null)
                {
                    curStream = this.curStream;
                }
                else
                {
                    this.streamWaiter.Reset();
                    return null;
                }
            }

            //check connected.
            bool isConnected = false;
            // The liveness check and the switch from Idel to Work happen under the stream's own
            // lock, which Detroy and Dispose also take, so only one caller can claim the stream.
            lock (curStream.SyncObject)
            {
                isConnected = IsConnected(curStream);
                if (isConnected && curStream.State == LisStreamState.Idel)
                {
                    curStream.State = LisStreamState.Work;
                    return curStream;
                }
                else if (isConnected && curStream.State == LisStreamState.Work)
                {
                    return null;
                }
            }

            // Reached for a dead stream or one in any other state. It is disposed and cleared only
            // if it is still current, since another thread may have replaced it; then the timer
            // cools down and a new connection is requested.
            lock (this.SyncObject)
            {
                if (curStream != null && !curStream.IsDisposed)
                {
                    curStream.Dispose();
                }

                if (curStream == this.curStream)
                {
                    this.curStream = null;
                    this.streamWaiter.Reset();

                    if (curStream != null)
                    {
                        this.connectCoolDownTimer.CoolDown();
                    }
                }

                this.DoBeginConnect();
            }

            // Null here means no usable stream is available right now, even though a reconnect may
            // already be under way.
            return null;
        }

        /// <summary>
        /// Drops the current stream whatever its state, resets the waiter and cools the timer down,
        /// but starts no new connection. Non-critical exceptions are logged and swallowed, and a
        /// summary line is always logged.
        /// </summary>
        public void Break()
        {
            bool breakingCurrentStream = false;
            try
            {
                this.connectCoolDownTimer.CheckReady();
                lock (this.SyncObject)
                {
                    if (this.curStream != null)
                    {
                        breakingCurrentStream = true;
                        this.curStream.Dispose();
                        this.curStream = null;
                        this.streamWaiter.Reset();

                        this.connectCoolDownTimer.CoolDown();
                    }
                }
            }
            catch (System.Exception exp)
            {
                LisRecorder.RecordInfo(this.internalLogger, exp);
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
            }
            finally
            {
                LisRecorder.RecordInfo(this.internalLogger, "TcpBaseBuilder.Break:finished, breakingCurrentStream is {0}.",
                                       breakingCurrentStream);
            }
        }

        /// <summary>
        /// Takes back a stream obtained from Build; a null stream is ignored.
        /// </summary>
        public void Detroy(IControllableLisStream stream)
        {
            this.connectCoolDownTimer.CheckReady();
            if (stream == null)
            {
                return;
            }


            bool isStateIdle = false;
            lock (stream.SyncObject)
            {
                // Only a live stream in Work without IsAutoDispose goes back to Idel for reuse.
                // Dispose and the server accept path set IsAutoDispose on a stream in Work, so
                // such a stream is destroyed here instead.
                if (!stream.IsAutoDispose && !stream.IsDisposed && stream.State == LisStreamState.Work)
                {
                    isStateIdle = true;
                    stream.State = LisStreamState.Idel;
                }
            }

            lock (this.SyncObject)
            {
                // A stream that is no longer current is disposed even after it goes back to Idel,
                // because Build only ever hands out curStream.
                if (this.curStream != stream || !isStateIdle)
                {
                    stream.Dispose();
                }

                // Destroying the current stream clears it and requests a replacement, unless the
                // builder itself is already disposed.
                if (this.curStream == stream && !isStateIdle && !this.isDisposed)
                {
                    this.curStream = null;
                    this.streamWaiter.Reset();

                    if (stream != null)
                    {
                        this.connectCoolDownTimer.CoolDown();
                    }

                    this.DoBeginConnect();
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion public methods

        #region protected methods
        /// <summary>
        /// Reads up to one byte at a time until Read returns a length that is not positive. A
        /// result of 0 means connected and a negative result means not connected, so reads of 1, 1,
        /// 0 yield true and reads of 1, -1 yield false.
        /// </summary>
        protected static bool IsConnected(TcpStream stream)
        {
            if (stream == null)
            {
                return false;
            }

            if (stream.IsDisposed)
            {
                return false;
            }

            try
            {
                int length = 1;
                do
                {
                    length = stream.Read(PeekBuffer, 0, PeekBuffer.Length, 1);
                    if (length == 0)    //异常退出。
                    {
                        return true;
                    }
                } while (length > 0);

                return false;
            }
            catch (System.Net.Sockets.SocketException exp)
            {
                // Socket and disposed errors count as not connected; any other exception type
                // propagates to the caller.
                LisRecorder.RecordInfo(stream.Logger, "IsConnected get a \'SocketException\' exception.");
                LisRecorder.RecordInfo(stream.Logger, exp);
                return false;
            }
            catch (System.ObjectDisposedException exp)
            {
                LisRecorder.RecordInfo(stream.Logger, "IsConnected get a \'ObjectDisposedException\' exception.");
                LisRecorder.RecordInfo(stream.Logger, exp);
                return false;
            }
        }

        /// <summary>
        /// True when any builder not yet disposed was created with this port.
        /// </summary>
        protected static bool IsForbiddenPort(int port)
        {
            bool contains = false;
            lock (ClientForbiddenPorts)
            {
                contains = ClientForbiddenPorts.Keys.Contains(port);
            }

            return contains;
        }

        /// <summary>
        /// Subclass hook that starts an asynchronous connect or accept. DoBeginConnect calls it
        /// once the cool-down timer reports ready; the base version does nothing.
        /// </summary>
        protected virtual void OnBeginConnect()
        {
        }

        /// <summary>
        /// Subclass hook for closing sockets. Dispose calls it under syncObject after setting
        /// isDisposed and before unregistering the port and disposing the waiter.
        /// </summary>
        protected virtual void OnClose()
        {
        }
        #endregion protected methods

        #region helper methods
        private void DoBeginConnect()
        {
            bool isBegined = false;
            bool isConnectBegined = false;
            try
            {
                // When CheckReady reports not ready, the request is silently dropped. Otherwise
                // CoolDown runs in the finally block, even if OnBeginConnect throws.
                isBegined = this.connectCoolDownTimer.CheckReady();
                if (!isBegined)
                {
                    return;
                }

                isConnectBegined = true;

                //执行实际的连接操作。
                this.OnBeginConnect();
            }
            finally
            {
                if (isConnectBegined)
                {
                    this.connectCoolDownTimer.CoolDown();
                }
            }
        }

        /// <summary>
        /// The Dispose path and the finalizer path do the same work; the disposing flag is only
        /// logged.
        /// </summary>
        private void Dispose(bool disposing)
        {
            TcpStream curStream = null;
            lock (this.syncObject)
            {
                // isDisposed is tested and set under syncObject, so teardown runs once even with
                // concurrent callers.
                if (this.isDisposed)
                {
                    return;
                }

                try
                {
                    LisRecorder.RecordInfo(this.internalLogger, "TcpBaseBuilder.Dispose bengin disposing= {0}", disposing);
                    this.isDisposed = true;
                    // Detaches the stream under the lock; the stream is dealt with after this lock
                    // is released, under the stream's own lock.
                    curStream = this.curStream;
                    this.curStream = null;
                    this.isConnectCreating = false;
                    this.OnClose();
                }
                finally
                {
                    // Runs even if OnClose throws, so the port count and the wait handle are
                    // released either way.
                    this.RemovePortToForbidddenPort();
                    this.streamWaiter.Dispose();
                }
                LisRecorder.RecordInfo(this.internalLogger, "TcpBaseBuilder.Dispose end disposing= {0}", disposing);
            }

            if (curStream == null)
            {
                return;
            }

            lock (curStream.SyncObject)
            {
                if (curStream.IsDisposed)
                {
                    return;
                }

                // A stream in Work is still held by a caller, so it is only marked IsAutoDispose,
                // and Detroy disposes it when it is handed back.
                if (curStream.State != LisStreamState.Work)
                {
                    curStream.Dispose();
                }
                else
                {
                    curStream.IsAutoDispose = true;
                }
            }
        }

        private void AddPortToForbidddenPort()
        {
            lock (ClientForbiddenPorts)
            {
                int port = this.Port;
                int ref_count = 0;
                // Keeps a reference count per port: two builders on port 5000 leave an entry of 2,
                // each removal decrements it, and removing at a count of 1 deletes the entry.
                if (ClientForbiddenPorts.TryGetValue(port, out ref_count))
                {
                    ClientForbiddenPorts[port] = ref_count + 1;
                }
                else
                {
                    ClientForbiddenPorts.Add(port, 1);
                }
            }
        }

        private void RemovePortToForbidddenPort()
        {
            lock (ClientForbiddenPorts)
            {
                int port = this.Port;
                int ref_count = 0;
                // A port with no entry is ignored, so an extra removal does nothing.
                if (!ClientForbiddenPorts.TryGetValue(port, out ref_count))
                {
                    return;
                }

                if (ref_count > 1)
                {
                    ClientForbiddenPorts[port] = ref_count - 1;
                }
                else
                {
                    ClientForbiddenPorts.Remove(port);
                }
            }
        }
        #endregion helper methods
    }
}
