/*
 * Wraps TcpClient, TcpListener and Socket calls so that a failure is logged and turned into a
 * null, false or default result. The caught exception goes back to the caller through an optional
 * out parameter. Each overload without that parameter forwards to the one with it and discards the
 * exception. Log keys are built from the operation name and the port or endpoints involved, then
 * passed with the exception to RecordDailyException. Listeners are created by reflection in
 * CreateObj, then started, polled, accepted from and stopped; clients are customized, connected
 * asynchronously and closed. Which exception types are caught differs per method, so some failures
 * still reach the caller.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Globalization;
using System.Security;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Diagnostics;

namespace Quavito.Hematology.Utility
{
    using Quavito.Hematology.Logger;

    /// <summary>
    /// Encapsulates some methods to make using System.Net.Sockets.TcpClient, TcpListener simpler.
    /// </summary>
    /// <remarks>
    /// Note :
    /// The custmozation of TcpClient is DIFFERENT from the .config file's 'System.Net.Sockets.TcpClient' node,
    /// which is more common to both of a C/S solution's clients and server.
    /// Here are what this logic handle :
    ///     TcpClient :
    ///         the network helper will firstly customize the client(s) created by this helper, 
    ///         which could be great for some issues, like sending big communication packages
    /// </remarks>
    /// <content>
    /// All created methods will not throw any execptions, except for critial exceptions.
    /// If the callers want to get some failure reason in some cases, they could pass a output exception to get it.
    /// </content>
    ///
    public class NetworkHelper
    {
        // Some members and methods are scoped as internal for test. Therefore, these test cases don't have to
        // make some real connection / wait for some time-consuming communication to finish.

        private const long LongOperationTimeThreshold = 2 * 1000;

        /// <summary>
        /// Customizes the specified TcpClient.
        /// This method encapsulates some common customization for creating comm clients.
        /// </summary>
        public static void TypicalCustomizeTcpClient(TcpClient client)
        {
            // The exception is discarded here. needLog is true, so a failure is written to the
            // exception log.
            Exception exception = null;
            TypicalCustomizeTcpClient(client, true, out exception);
        }

        /// <summary>
        /// Closes the specified TcpClient.
        /// </summary>
        /// <param name="client">The client.</param>
        public static void Close(TcpClient client)
        {
            // A null client is a no-op, so callers can close unconditionally.
            if (client == null)
            {
                return;
            }

            try
            {
                client.Close();
            }
            catch (Exception exp)
            {
                // Every close failure is logged. Only exceptions that
                // ExceptionHelper.IsCritialException flags are rethrown; the rest are swallowed.
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
            }
        }
        
        public static IAsyncResult BeginConnect(TcpClient client, string hostname, int port, AsyncCallback callback, object state)
        {
            Exception exception = null;
            // A null result means the connect was not started; the reason is discarded with the
            // out exception.
            return BeginConnect(client, hostname, port, callback, state, out exception);
        }

        /// <param name="client">A TcpClient, which is not null</param>
        public static IAsyncResult BeginConnect(TcpClient client, string hostname, int port, AsyncCallback callback, object state, 
            out Exception exception)
        {
            // Reset first so exception is null on success and on the null-client return.
            exception = null;
            // A null client returns null without writing any log entry, and exception stays null.
            if (client == null)
            {
                return null;
            }

            try
            {
                // On success, the returned IAsyncResult must later go to EndConnect with this same
                // client. The callback runs when the connect completes.
                return client.BeginConnect(hostname, port, callback, state);
            }
            catch (ArgumentNullException exp)
            {
                exception = exp;
                // The key combines the operation with the target. For example, hostname "lab-host"
                // and port 8080 give "NetworkHelper.BeginConnect lab-host:8080".
                RecordDailyException(GetLogIPPortKey("NetworkHelper.BeginConnect", hostname, port), string.Empty, exp);
                return null;
            }
            catch (SocketException exp)
            {
                exception = exp;
                // Only the SocketException catches pass ErrorCode, as text, for the error code
                // argument; the other catches pass an empty string.
                RecordDailyException(GetLogIPPortKey("NetworkHelper.BeginConnect", hostname, port), exp.ErrorCode.ToString(), exp);
                return null;
            }
            catch (ObjectDisposedException exp)
            {
                exception = exp;
                RecordDailyException(GetLogIPPortKey("NetworkHelper.BeginConnect", hostname, port), string.Empty, exp);
                return null;
            }
            catch (SecurityException exp)
            {
                exception = exp;
                RecordDailyException(GetLogIPPortKey("NetworkHelper.BeginConnect", hostname, port), string.Empty, exp);
                return null;
            }
            catch (ArgumentOutOfRangeException exp)
            {
                exception = exp;
                RecordDailyException(GetLogIPPortKey("NetworkHelper.BeginConnect", hostname, port), string.Empty, exp);
                return null;
            }
            catch (Exception exp)
            {
                exception = exp;
                RecordDailyException(GetLogIPPortKey("NetworkHelper.BeginConnect", hostname, port), string.Empty, exp);

                // Any exception not matched above is logged and reported first. Critical ones are
                // then rethrown, and others give null.
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }

                return null;
            }
        }

        public static bool EndConnect(TcpClient client, IAsyncResult ar)
        {
            System.Exception exception = null;

            // True means the connection completed; the reason for a false result is discarded.
            return EndConnect(client, ar, out exception);
        }

        public static bool EndConnect(TcpClient client, IAsyncResult ar, out Exception exception)
        {
            exception = null;

            // A null client gives false without logging. A null ar still reaches client.EndConnect
            // and ends in the ArgumentNullException catch.
            if (client == null)
            {
                return false;
            }

            // Unlike BeginConnect, keys here hold the client's local and remote endpoints, built
            // by GetConnectionLogKey.
            string appKey = "NetworkHelper.EndConnect";

            try
            {
                // EndConnect blocks until the pending connect finishes, then returns or throws the
                // connect failure, for example a SocketException.
                client.EndConnect(ar);
                return true;
            }
            catch (ArgumentNullException exp)
            {
                exception = exp;
                RecordDailyException(GetConnectionLogKey(appKey, client), string.Empty, exp);
                return false;
            }
            catch (ArgumentException exp)
            {
                // This catch sits after ArgumentNullException because C# rejects a catch placed
                // after a catch of its base type. It covers an ar that did not come from this
                // client's BeginConnect.
                exception = exp;
                RecordDailyException(GetConnectionLogKey(appKey, client), string.Empty, exp);
                return false;
            }
            catch (SocketException exp)
            {
                exception = exp;
                RecordDailyException(GetConnectionLogKey(appKey, client), exp.ErrorCode.ToString(), exp);
                return false;
            }
            catch (ObjectDisposedException exp)
            {
                exception = exp;
                RecordDailyException(GetConnectionLogKey(appKey, client), string.Empty, exp);
                return false;
            }
            catch (InvalidOperationException exp) // The endpoint was in listening mode.
            {
                exception = exp;
                RecordDailyException(GetConnectionLogKey(appKey, client), string.Empty, exp);
                return false;
            }
            catch (Exception exp)
            {
                // This last catch returns false for every remaining exception, with no
                // critical-exception check of the kind BeginConnect makes.
                exception = exp;
                RecordDailyException(GetConnectionLogKey(appKey, client), string.Empty, exp);
                return false;
            }
        }

        public static int? GetPort(TcpListener listener)
        {
            // A null listener, or a local endpoint that is not an IPEndPoint, yields null rather
            // than throwing.
            IPEndPoint endpoint = listener == null ? null : listener.LocalEndpoint as IPEndPoint;
            int? result = endpoint == null ? default(int?) : endpoint.Port;
            return result;
        }

        public static IPEndPoint GetLocalEndPoint(TcpClient client)
        {
            if (client == null)
            {
                return null;
            }

            // client.Client is passed as is; the Socket overload returns null when it is null.
            Socket socket = client.Client;

            return GetLocalEndPoint(socket);
        }

        public static IPEndPoint GetRemoteEndPoint(TcpClient client)
        {
            if (client == null)
            {
                return null;
            }

            Socket socket = client.Client;

            return GetRemoteEndPoint(socket);
        }

        public static IPEndPoint GetLocalEndPoint(Socket socket)
        {
            if (socket == null)
            {
                return null;
            }

            try
            {
                // The as cast turns a non-IP endpoint into null, and the catches turn a
                // SocketException or a disposed socket into null. Callers therefore see these
                // failures only as null.
                return socket.LocalEndPoint as IPEndPoint;
            }
            catch (SocketException)
            {
                return null;
            }
            catch (ObjectDisposedException)
            {
                return null;
            }
        }
        
        public static IPEndPoint GetRemoteEndPoint(Socket socket)
        {
            if (socket == null)
            {
                return null;
            }

            try
            {
                // Uses the same mapping as GetLocalEndPoint: a non-IP endpoint, a SocketException
                // or a disposed socket gives null.
                return socket.RemoteEndPoint as IPEndPoint;
            }
            catch (SocketException)
            {
                return null;
            }
            catch (ObjectDisposedException)
            {
                return null;
            }
        }
        
        public static TTcpListener CreateTcpListener<TTcpListener>(int port) where TTcpListener : TcpListener 
        {
            Exception exception = null;
            // The default of TTcpListener, null, signals failure; the reason is discarded.
            return CreateTcpListener<TTcpListener>(port, out exception);
        }

        public static TTcpListener CreateTcpListener<TTcpListener>(int port, out Exception exception) 
            where TTcpListener : TcpListener 
        {
            exception = null;

            try
            {
                // IPAddress.Any binds the listener to every local IPv4 interface on the given
                // port.
                IPAddress bindingAddress = IPAddress.Any;                
                // CreateObj calls TTcpListener's public constructor that takes (IPAddress, int) by
                // reflection, so that constructor must exist. A port the constructor rejects
                // arrives inside CreateObj wrapped as a TargetInvocationException, which CreateObj
                // logs and answers with null.
                return CreateObj<TTcpListener>(GetLogPortKey("NetworkHelper.CreateTcpListener", port), out exception,
                    bindingAddress, port);
            }
            catch (ArgumentNullException exp)
            {
                exception = exp;
                RecordDailyException(GetLogPortKey("NetworkHelper.CreateTcpListener", port), string.Empty, exp);
                return default(TTcpListener);
            }
            catch (ArgumentOutOfRangeException exp)
            {
                exception = exp;
                RecordDailyException(GetLogPortKey("NetworkHelper.CreateTcpListener", port), string.Empty, exp);
                return default(TTcpListener);
            }
        }

        public static bool StartListener(TcpListener listener, int backlog)
        {
            Exception exception = null;
            // True means the listener started; the failure reason is discarded.
            return StartListener(listener, backlog, out exception);
        }

        public static bool StartListener(TcpListener listener, int backlog, out Exception exception)
        {
            exception = null;
            if (listener == null)
            {
                return false;
            }

            // Only the three exception types below are caught; any other exception from Start
            // propagates.
            try
            {
                // Start begins listening and queues up to backlog connections that have not yet
                // been accepted.
                listener.Start(backlog);
                return true;
            }
            catch (SocketException exp)
            {
                exception = exp;
                // Listener keys carry the listener's local port; port 5000 gives
                // "NetworkHelper.StartListener 5000".
                RecordDailyException(GetLogPortKey("NetworkHelper.StartListener", listener), exp.ErrorCode.ToString(), exp);
                return false;
            }
            catch (ArgumentOutOfRangeException exp)
            {
                exception = exp;
                RecordDailyException(GetLogPortKey("NetworkHelper.StartListener", listener), string.Empty, exp);
                return false;
            }
            catch (InvalidOperationException exp)
            {
                exception = exp;
                RecordDailyException(GetLogPortKey("NetworkHelper.StartListener", listener), string.Empty, exp);
                return false;
            }
        }

        public static bool Pending(TcpListener listener)
        {
            Exception exception = null;

            // The out exception is discarded, so a false result here cannot be told apart from
            // "nothing waiting".
            return Pending(listener, out exception);
        }

        public static bool Pending(TcpListener listener, out Exception exception)
        {
            exception = null;

            if (listener == null)
            {
                return false;
            }

            try
            {
                // Pending does not block. False comes back both when nothing is waiting and, after
                // logging, when the listener has not been started; only the out exception tells
                // these cases apart.
                return listener.Pending();
            }
            catch (InvalidOperationException exp)
            {
                exception = exp;
                RecordDailyException(GetLogPortKey("NetworkHelper.Pending", listener), string.Empty, exp);
                return false;
            }
        }
        public static TcpClient AcceptTcpClient(TcpListener listener)
        {
            Exception exception = null;

            return AcceptTcpClient(listener, out exception);
        }

        public static TcpClient AcceptTcpClient(TcpListener listener, out Exception exception)
        {
            exception = null;

            if (listener == null)
            {
                return null;
            }

            try
            {
                // AcceptTcpClient blocks the calling thread until a connection arrives. Only
                // InvalidOperationException and SocketException are turned into null.
                return listener.AcceptTcpClient();
            }
            catch (InvalidOperationException exp)
            {
                exception = exp;
                // These failures go straight to ExceptionLogger instead of through
                // RecordDailyException, so no log key is built.
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
                return null;
            }
            catch (SocketException exp)
            {
                exception = exp;
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
                return null;
            }
        }

        /// <summary>
        /// This API was tested in the past, and should be correct.
        /// </summary>
        public static IAsyncResult BeginAcceptTcpClient(TcpListener listener, AsyncCallback callback, object state)
        {
            Exception exception = null;

            return BeginAcceptTcpClient(listener, callback, state, out exception);
        }

        /// <summary>
        /// This API was tested in the past, and should be correct.
        /// </summary>
        public static IAsyncResult BeginAcceptTcpClient(TcpListener listener, AsyncCallback callback, object state,
            out Exception exception)
        {
            exception = null;

            if (listener == null)
            {
                return null;
            }

            try
            {
                // On success, the result must be passed to EndAcceptTcpClient with the same
                // listener.
                return listener.BeginAcceptTcpClient(callback, state);
            }
            catch (SocketException exp)
            {
                exception = exp;
                RecordDailyException(GetLogPortKey("NetworkHelper.BeginAcceptTcpClient", listener), exp.ErrorCode.ToString(), exp);
                return null;
            }
            catch (ObjectDisposedException exp)
            {
                exception = exp;
                RecordDailyException(GetLogPortKey("NetworkHelper.BeginAcceptTcpClient", listener), string.Empty, exp);
                return null;
            }
            catch (Exception exp)
            {
                exception = exp;
                RecordDailyException(GetLogPortKey("NetworkHelper.BeginAcceptTcpClient", listener), string.Empty, exp);

                // Critical exceptions are rethrown after they have been logged and stored in
                // exception.
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }

                return null;
            }
        }

        /// <summary>
        /// This API was NOT tested in the past.
        /// </summary>
        public static TcpClient EndAcceptTcpClient(TcpListener listener, IAsyncResult ar)
        {
            Exception exception = null;

            return EndAcceptTcpClient(listener, ar, out exception);
        }

        /// <summary>
        /// This API was NOT tested in the past.
        /// </summary>
        /// <param name="listener">The listener that accepts the client connection</param>
        public static TcpClient EndAcceptTcpClient(TcpListener listener, IAsyncResult ar, out Exception exception)
        {
            exception = null;

            // A null listener or ar returns null before timing starts, so no slow-call trace is
            // written.
            if ((listener == null) || (ar == null))
            {
                return null;
            }

            // The stopwatch times only the EndAcceptTcpClient call. The finally runs on every
            // path: the success return, the returns in the catches, and a rethrow.
            Stopwatch sw = new Stopwatch();
            try
            {
                sw.Start();

                return listener.EndAcceptTcpClient(ar);
            }
            catch (InvalidOperationException exp)
            {
                exception = exp;
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
                return null;
            }
            catch (SocketException exp)
            {
                exception = exp;
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
                return null;
            }
            catch (Exception exp)
            {
                exception = exp;
                GenericLogger<ExceptionLogger>.RecordInfo(exp);

                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }

                return null;
            }
            finally
            {
                sw.Stop();

                var usedTime = sw.ElapsedMilliseconds;
                // With the 2000 ms threshold, a call taking 2500 ms writes a trace line with the
                // port and the time, and one taking 1999 ms writes nothing. A null port prints as
                // empty.
                bool needLog = (usedTime >= LongOperationTimeThreshold);
                GenericLogger<TraceLogger>.RecordInfoIf(needLog, "NetworkHelper.EndAcceptTcpClient:used too much time, port is {0}, usedTime is {1}.",
                    GetPort(listener), usedTime);
            }
        }

        /// <summary>
        /// This API was NOT tested in the past.
        /// </summary>
        /// <param name="listener">The listener to stop accepting client connections</param>
        public static bool StopListener(TcpListener listener)
        {
            Exception exception = null;

            // True means Stop returned; the failure reason is discarded.
            return StopListener(listener, out exception);
        }

        /// <summary>
        /// This API was NOT tested in the past.
        /// </summary>
        /// <param name="listener">The listener to stop accepting client connections</param>
        public static bool StopListener(TcpListener listener, out Exception exception)
        {
            exception = null;

            if (listener == null)
            {
                return false;
            }

            try
            {
                // Stop closes the listening socket. Only a SocketException is caught; anything
                // else propagates.
                listener.Stop();
                return true;
            }
            catch (SocketException exp)
            {
                exception = exp;
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
                return false;
            }
        }

        /// <summary>
        /// Applies the common client settings. needLog decides whether a failure reaches the
        /// exception log. The catch never assigns exception, so callers see it as null in every
        /// case.
        /// </summary>
        internal static void TypicalCustomizeTcpClient(TcpClient client, bool needLog, out Exception exception)
        {
            exception = null;
            
            if (client == null)
            {
                return;
            }

            try
            {
                // Note :
                // No Delay : Per best practices, socket communications should be buffered efficiently within your solution.
                //            To that end, Nagle's algorithm is not needed and should be disabled by setting 
                //            the TcpClient.NoDelay property to true.
                client.NoDelay = true;

                // SendTimeout is in milliseconds, so 15 seconds becomes 15000. A synchronous send
                // blocked for that long fails instead of waiting indefinitely.
                client.SendTimeout = (int)TimeSpan.FromSeconds(15).TotalMilliseconds;

            }
            catch (Exception exp)
            {
                // ExecuteIf runs the logging delegate only when needLog is true; the
                // critical-exception check below runs either way.
                CodeSnippets.ExecuteIf(needLog, delegate
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(exp);
                });
                
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds a TObj with Activator.CreateInstance, matching args against its public
        /// constructors. Each caught failure is logged under applogKey, stored in exception and
        /// turned into null.
        /// </summary>
        private static TObj CreateObj<TObj>(string applogKey, out Exception exception, params object[] args)
            where TObj : class
        {
            exception = null;

            // Exception types outside the catches below propagate to the caller.
            try
            {
                return Activator.CreateInstance(typeof(TObj), args) as TObj;
            }
            catch (ArgumentNullException exp)
            {
                exception = exp;
                RecordDailyException(applogKey, string.Empty, exp);
                
                return default(TObj);
            }
            catch (ArgumentException exp)
            {
                exception = exp;
                RecordDailyException(applogKey, string.Empty, exp);

                return default(TObj);
            }
            catch (NotSupportedException exp)
            {
                exception = exp;
                RecordDailyException(applogKey, string.Empty, exp);

                return default(TObj);
            }
            catch (TargetInvocationException exp)
            {
                // An exception thrown by the constructor itself arrives wrapped in a
                // TargetInvocationException.
                exception = exp;
                RecordDailyException(applogKey, string.Empty, exp);

                return default(TObj);
            }
            catch (MethodAccessException exp)
            {
                exception = exp;
                RecordDailyException(applogKey, string.Empty, exception);

                return default(TObj);
            }
            catch (MissingMethodException exp)
            {
                exception = exp;
                RecordDailyException(applogKey, string.Empty, exp);

                return default(TObj);
            }
            catch (MemberAccessException exp)
            {
                // MemberAccessException comes after MethodAccessException and
                // MissingMethodException because both derive from it, and C# rejects a
                // derived-type catch placed after its base.
                exception = exp;
                RecordDailyException(applogKey, string.Empty, exp);

                return default(TObj);
            }
            catch (InvalidComObjectException exp)
            {
                exception = exp;
                RecordDailyException(applogKey, string.Empty, exp);

                return default(TObj);
            }
            catch (COMException exp)
            {
                exception = exp;
                RecordDailyException(applogKey, string.Empty, exp);

                return default(TObj);
            }
            catch (TypeLoadException exp)
            {
                exception = exp;
                RecordDailyException(applogKey, string.Empty, exp);

                return default(TObj);
            }
        }

        private static string GetLogIPPortKey(string appkey, object hostname, object port)
        {
            // Hostname and port are formatted with the current culture; a null hostname prints as
            // nothing, giving for example "X :80".
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}:{2}", appkey, hostname, port);
        }

        private static string GetLogPortKey(string appkey, object port)
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", appkey, port);
        }

        private static string GetLogPortKey(string appkey, TcpListener listener)
        {
            // A null listener, or a LocalEndpoint that is not an IPEndPoint, yields a null
            // endpoint. The next overload turns that into an empty port.
            IPEndPoint endpoint = listener == null ? null : listener.LocalEndpoint as IPEndPoint;

            return GetLogPortKey(appkey, endpoint);
        }

        private static string GetLogPortKey(string appkey, IPEndPoint endpoint)
        {
            // A null endpoint gives an empty port, so the key ends in a space, as in
            // "NetworkHelper.Pending ".
            var port = endpoint == null ? string.Empty : endpoint.Port.ToString();

            // The cast selects the (string, object) overload, which does the formatting.
            return GetLogPortKey(appkey, (object)port);
        }

        public static string GetConnectionLogKey(string appkey, TcpClient client)
        {
            // Both lookups return null instead of throwing for the socket errors they catch, so a
            // closed client still yields a key.
            IPEndPoint localEndpoint = GetLocalEndPoint(client);
            IPEndPoint remoteEndpoint = GetRemoteEndPoint(client);

            var logKey = string.Format("{0}, {1}->{2}", appkey, localEndpoint, remoteEndpoint);

            return logKey;
        }

        private static void RecordDailyException(string keyPrefix, string errorCode, Exception exp)
        {
            GenericLogger<ExceptionLogger>.RecordInfo(exp);
        }
    }
}
