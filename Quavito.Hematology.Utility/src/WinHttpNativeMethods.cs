#pragma warning disable 1591 // no need in generated code
namespace Quavito.Hematology.Utility
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// WinHTTP native code methods.
    /// </summary>
    [GeneratedCode("ByManualWritten", "1.0")]
    public static class WinHttpNativeMethods
    {
        #region Enums

        /// <summary>
        /// Access method. If no proxy settings are available, the request is made with no proxy.
        /// </summary>
        public enum WinHttpAccessType : uint
        {
            /// <summary>
            /// Retrieves the proxy settings from the registry directly (IE 5.2 and earlier) - this setting is deprecated.
            /// </summary>
            WINHTTP_ACCESS_TYPE_DEFAULT_PROXY = 0,

            /// <summary>
            /// Resolves all host names locally.
            /// </summary>
            WINHTTP_ACCESS_TYPE_NO_PROXY = 1,

            /// <summary>
            /// Passes requests to the proxy unless a proxy bypass list is supplied and the name to be resolved matches an entry on the list.
            /// </summary>
            WINHTTP_ACCESS_TYPE_NAMED_PROXY = 3
        }

        /// <summary>
        /// Open flags.
        /// </summary>
        [Flags]
        public enum WinHttpFlag : uint
        {
            /// <summary>
            /// No operation, none flag.
            /// </summary>
            NONE = 0,

            /// <summary>
            /// Makes this a nonblocking, asynchronous handle.
            /// </summary>
            WINHTTP_FLAG_ASYNC = 0x10000000,

            /// <summary>
            /// Uses secure transaction semantics. This translates to using Secure Sockets Layer/Transport Layer Security (SSL/TLS) over HTTP.
            /// </summary>
            WINHTTP_FLAG_SECURE = 0x00800000,

            /// <summary>
            /// Unsafe characters, including the percent symbol, are converted to escape sequences.
            /// </summary>
            WINHTTP_FLAG_ESCAPE_PERCENT = 0x00000004,

            /// <summary>
            /// Assumes all strings contain only ASCII characters and performs no conversion.
            /// </summary>
            WINHTTP_FLAG_NULL_CODEPAGE = 0x00000008,

            /// <summary>
            /// Forwards the request to the originating server rather than sending a cached version.
            /// </summary>
            WINHTTP_FLAG_BYPASS_PROXY_CACHE = 0x00000100,

            /// <summary>
            /// Same as WINHTTP_FLAG_BYPASS_PROXY_CACHE.
            /// </summary>
            WINHTTP_FLAG_REFRESH = 0x00000100,

            /// <summary>
            /// Unsafe characters in the object name are not converted to escape sequences.
            /// </summary>
            WINHTTP_FLAG_ESCAPE_DISABLE = 0x00000040,

            /// <summary>
            /// Unsafe characters in the query component of the object name are not converted to escape sequences.
            /// </summary>
            WINHTTP_FLAG_ESCAPE_DISABLE_QUERY = 0x00000080
        }

        /// <summary>
        /// The win http option.
        /// </summary>
        public enum WinHttpOption : uint
        {
            /// <summary>
            /// Value for first flag.
            /// </summary>
            WINHTTP_FIRST_OPTION = WINHTTP_OPTION_CALLBACK,

            /// <summary>
            /// Status callback.
            /// </summary>
            WINHTTP_OPTION_CALLBACK = 1,

            /// <summary>
            /// Resolve timeout.
            /// </summary>
            WINHTTP_OPTION_RESOLVE_TIMEOUT = 2,

            /// <summary>
            /// Connect timeout.
            /// </summary>
            WINHTTP_OPTION_CONNECT_TIMEOUT = 3,

            /// <summary>
            /// Connect retries.
            /// </summary>
            WINHTTP_OPTION_CONNECT_RETRIES = 4,

            /// <summary>
            /// Send timeout.
            /// </summary>
            WINHTTP_OPTION_SEND_TIMEOUT = 5,

            /// <summary>
            /// Receive timeout.
            /// </summary>
            WINHTTP_OPTION_RECEIVE_TIMEOUT = 6,

            /// <summary>
            /// Receive response timeout.
            /// </summary>
            WINHTTP_OPTION_RECEIVE_RESPONSE_TIMEOUT = 7,

            /// <summary>
            /// Handle type (read-only).
            /// </summary>
            WINHTTP_OPTION_HANDLE_TYPE = 9,

            /// <summary>
            /// Read buffer size.
            /// </summary>
            WINHTTP_OPTION_READ_BUFFER_SIZE = 12,

            /// <summary>
            /// Write buffer size.
            /// </summary>
            WINHTTP_OPTION_WRITE_BUFFER_SIZE = 13,

            /// <summary>
            /// Parent handle.
            /// </summary>
            WINHTTP_OPTION_PARENT_HANDLE = 21,

            /// <summary>
            /// Extended error code.
            /// </summary>
            WINHTTP_OPTION_EXTENDED_ERROR = 24,

            /// <summary>
            /// Security Flags.
            /// </summary>
            WINHTTP_OPTION_SECURITY_FLAGS = 31,

            /// <summary>
            /// Server certificate structure (read-only).
            /// </summary>
            WINHTTP_OPTION_SECURITY_CERTIFICATE_STRUCT = 32,

            /// <summary>
            /// Get request URL (read-only).
            /// </summary>
            WINHTTP_OPTION_URL = 34,

            /// <summary>
            /// Security key bitness (read-only).
            /// </summary>
            WINHTTP_OPTION_SECURITY_KEY_BITNESS = 36,

            /// <summary>
            /// Proxy settings.
            /// </summary>
            WINHTTP_OPTION_PROXY = 38,

            /// <summary>
            /// User agent string.
            /// </summary>
            WINHTTP_OPTION_USER_AGENT = 41,

            /// <summary>
            /// Initialize DWORD user context for callback (global handles only).
            /// </summary>
            WINHTTP_OPTION_CONTEXT_VALUE = 45,

            /// <summary>
            /// Client SSL certificate (PCERT_CONTEXT)
            /// </summary>
            WINHTTP_OPTION_CLIENT_CERT_CONTEXT = 47,

            /// <summary>
            /// Set HTTP/2.0 request priority.
            /// </summary>
            WINHTTP_OPTION_REQUEST_PRIORITY = 58,

            /// <summary>
            /// HTTP protocol version (1.1/2.0) for session(per server/proxy)(get - all, set - HTTPS)
            /// </summary>
            WINHTTP_OPTION_HTTP_VERSION = 59,

            /// <summary>
            /// Disable feature by session.
            /// </summary>
            WINHTTP_OPTION_DISABLE_FEATURE = 63,

            /// <summary>
            /// Codepage.
            /// </summary>
            WINHTTP_OPTION_CODEPAGE = 68,

            /// <summary>
            /// Maximum simultaneous connections to a server.
            /// </summary>
            WINHTTP_OPTION_MAX_CONNS_PER_SERVER = 73,

            /// <summary>
            /// Maximum simultaneous connections to a 1.0 server.
            /// </summary>
            WINHTTP_OPTION_MAX_CONNS_PER_1_0_SERVER = 74,

            /// <summary>
            /// Autologin policy for the current session.
            /// </summary>
            WINHTTP_OPTION_AUTOLOGON_POLICY = 77,

            /// <summary>
            /// Server certificate (PCERT_CONTEXT).
            /// </summary>
            WINHTTP_OPTION_SERVER_CERT_CONTEXT = 78,

            /// <summary>
            /// Enable feature by session.
            /// </summary>
            WINHTTP_OPTION_ENABLE_FEATURE = 79,

            /// <summary>
            /// Worker thread count for WinHTTP (global handles only).
            /// </summary>
            WINHTTP_OPTION_WORKER_THREAD_COUNT = 80,

            /// <summary>
            /// Passport co-branding text.
            /// </summary>
            WINHTTP_OPTION_PASSPORT_COBRANDING_TEXT = 81,

            /// <summary>
            /// Passport co-branding URL.
            /// </summary>
            WINHTTP_OPTION_PASSPORT_COBRANDING_URL = 82,

            /// <summary>
            /// Passport authentication configuration.
            /// </summary>
            WINHTTP_OPTION_CONFIGURE_PASSPORT_AUTH = 83,

            /// <summary>
            /// Security Protocols (if allowed).
            /// </summary>
            WINHTTP_OPTION_SECURE_PROTOCOLS = 84,

            /// <summary>
            /// Enables tracing.
            /// </summary>
            WINHTTP_OPTION_ENABLETRACING = 85,

            /// <summary>
            /// Passport sign-out Url (Host Url for sign out).
            /// </summary>
            WINHTTP_OPTION_PASSPORT_SIGN_OUT = 86,

            /// <summary>
            /// Passport return Url (End Page Url).
            /// </summary>
            WINHTTP_OPTION_PASSPORT_RETURN_URL = 87,

            /// <summary>
            /// Redirect policy.
            /// </summary>
            WINHTTP_OPTION_REDIRECT_POLICY = 88,

            /// <summary>
            /// Maximum allowed HTTP automatic redirects.
            /// </summary>
            WINHTTP_OPTION_MAX_HTTP_AUTOMATIC_REDIRECTS = 89,

            /// <summary>
            /// Maximum responses to ignore prior to a final response.
            /// </summary>
            WINHTTP_OPTION_MAX_HTTP_STATUS_CONTINUE = 90,

            /// <summary>
            /// Maximum allowed total size of response headers.
            /// </summary>
            WINHTTP_OPTION_MAX_RESPONSE_HEADER_SIZE = 91,

            /// <summary>
            /// Maximum allowed size of a response chunk to drain before recycling connection.
            /// </summary>
            WINHTTP_OPTION_MAX_RESPONSE_DRAIN_SIZE = 92,

            /// <summary>
            /// Connection Info structure.
            /// </summary>
            WINHTTP_OPTION_CONNECTION_INFO = 93,

            /// <summary>
            /// Client certificate issuer list.
            /// </summary>
            WINHTTP_OPTION_CLIENT_CERT_ISSUER_LIST = 94,

            /// <summary>
            /// Service principal name.
            /// </summary>
            WINHTTP_OPTION_SPN = 96,

            /// <summary>
            /// Global options.
            /// </summary>
            WINHTTP_OPTION_GLOBAL_PROXY_CREDS = 97,

            /// <summary>
            /// Global options.
            /// </summary>
            WINHTTP_OPTION_GLOBAL_SERVER_CREDS = 98,

            /// <summary>
            /// Unload notification event.
            /// </summary>
            WINHTTP_OPTION_UNLOAD_NOTIFY_EVENT = 99,

            /// <summary>
            /// Reject userpwd for url.
            /// </summary>
            WINHTTP_OPTION_REJECT_USERPWD_IN_URL = 100,

            /// <summary>
            /// Used for global/session setting.
            /// </summary>
            WINHTTP_OPTION_USE_GLOBAL_SERVER_CREDENTIALS = 101,

            /// <summary>
            /// Last proxy connect response--ReadOnly--IHttpRequest only.
            /// </summary>
            WINHTTP_OPTION_RECEIVE_PROXY_CONNECT_RESPONSE = 103,

            /// <summary>
            /// Is Last proxy connect response--ReadOnly--IHttpRequest only.
            /// </summary>
            WINHTTP_OPTION_IS_PROXY_CONNECT_RESPONSE = 104,

            /// <summary>
            /// Determine if Service SPN Mapping is Used--ReadOnly--IHttpRequest only.
            /// </summary>
            WINHTTP_OPTION_SERVER_SPN_USED = 106,

            /// <summary>
            /// Determine if Proxy SPN Mapping is Used--ReadOnly--IHttpRequest only.
            /// </summary>
            WINHTTP_OPTION_PROXY_SPN_USED = 107,

            /// <summary>
            /// Get TLS/SSL channel binding token (cbt)-ReadOnly Auth only.
            /// </summary>
            WINHTTP_OPTION_SERVER_CBT = 108,

            /// <summary>
            /// Value for last flag.
            /// </summary>
            WINHTTP_LAST_OPTION = WINHTTP_OPTION_SERVER_CBT
        }
        #endregion Enums

        /// <summary>
        /// The win http open.
        /// </summary>
        /// <param name="agent">
        /// The agent.
        /// </param>
        /// <param name="accessType">
        /// The access type.
        /// </param>
        /// <param name="proxy">
        /// The proxy.
        /// </param>
        /// <param name="proxyBypass">
        /// The proxy bypass.
        /// </param>
        /// <param name="flags">
        /// The flags.
        /// </param>
        /// <returns>
        /// The win http open.
        /// </returns>
        [DllImport("winhttp.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr WinHttpOpen(
            [MarshalAs(UnmanagedType.LPWStr)] string agent,
            uint accessType,
            [MarshalAs(UnmanagedType.LPWStr)] string proxy,
            [MarshalAs(UnmanagedType.LPWStr)] string proxyBypass,
            uint flags);

        /// <summary>
        /// Closes a single WinHTTP handle.
        /// </summary>
        /// <param name="internet">
        /// The handle to close.
        /// </param>
        /// <returns>
        /// Returns TRUE if the handle is closed. Returns FALSE otherwise.
        /// </returns>
        [DllImport("winhttp.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern uint WinHttpCloseHandle(IntPtr internet);

        /// <summary>
        /// The win http connect.
        /// </summary>
        /// <param name="session">
        /// The session.
        /// </param>
        /// <param name="serverName">
        /// The server name.
        /// </param>
        /// <param name="serverPort">
        /// The server port.
        /// </param>
        /// <param name="reserved">
        /// The reserved.
        /// </param>
        /// <returns>
        /// The win http connect.
        /// </returns>
        [DllImport("winhttp.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr WinHttpConnect(
            IntPtr session,
            [MarshalAs(UnmanagedType.LPWStr)] string serverName,
            ushort serverPort,
            uint reserved);

        /// <summary>
        /// The win http open request.
        /// </summary>
        /// <param name="connect">
        /// The connect.
        /// </param>
        /// <param name="verb">
        /// The verb.
        /// </param>
        /// <param name="objectName">
        /// The object name.
        /// </param>
        /// <param name="version">
        /// The version.
        /// </param>
        /// <param name="referrer">
        /// The referrer.
        /// </param>
        /// <param name="acceptTypes">
        /// The accept types.
        /// </param>
        /// <param name="flags">
        /// The flags.
        /// </param>
        /// <returns>
        /// The win http open request.
        /// </returns>
        [DllImport("winhttp.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr WinHttpOpenRequest(
            IntPtr connect,
            [MarshalAs(UnmanagedType.LPWStr)] string verb,
            [MarshalAs(UnmanagedType.LPWStr)] string objectName,
            [MarshalAs(UnmanagedType.LPWStr)] string version,
            [MarshalAs(UnmanagedType.LPWStr)] string referrer,
            IntPtr acceptTypes,
            uint flags);

        /// <summary>
        /// The win http open request.
        /// </summary>
        /// <param name="connect">
        /// The connect.
        /// </param>
        /// <param name="verb">
        /// The verb.
        /// </param>
        /// <param name="objectName">
        /// The object name.
        /// </param>
        /// <param name="version">
        /// The version.
        /// </param>
        /// <param name="referrer">
        /// The referrer.
        /// </param>
        /// <param name="acceptTypes">
        /// The accept types.
        /// </param>
        /// <param name="flags">
        /// The flags.
        /// </param>
        /// <returns>
        /// The win http open request.
        /// </returns>
        public static IntPtr WinHttpOpenRequest(
            IntPtr connect,
            string verb,
            string objectName,
            string version,
            string referrer,
            string[] acceptTypes,
            WinHttpFlag flags)
        {
            using (var acceptTypeBuffersAccess =
                ObjectAccessScope<List<UnmanagedMemoryHandle>>.Enter(
                acceptTypes == null ? null : acceptTypes.Select(t => InteropHelper.GetVariableLengthBuffer(System.Text.Encoding.Unicode, t)).ToList(),
                buffers => { },
                buffers => { ObjectHelper.SafeDisposeAndClear(buffers); }))
            {
                if (acceptTypeBuffersAccess.AccessObject != null && acceptTypeBuffersAccess.AccessObject.Any(b => b == null))
                {
                    return IntPtr.Zero;
                }

                using (var buffers = acceptTypeBuffersAccess.AccessObject == null ? null : UnmanagedMemoryHandle.Create(acceptTypeBuffersAccess.AccessObject.Select(b => b.Ptr).Concat(new[] { IntPtr.Zero }).ToArray()))
                {
                    var requestHandle = WinHttpOpenRequest(connect, verb, objectName, version, referrer, buffers == null ? IntPtr.Zero : buffers.Ptr, (uint)flags);
                    return requestHandle;
                }
            }
        }

        /// <summary>
        /// Write data to an HTTP server using the handle returned by WinHttpOpenRequest.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <param name="headers">
        /// Pointer to a string variable that contains the headers to append to the request.
        /// </param>
        /// <param name="headersLength">
        /// Unsigned long integer value that contains the length of the additional headers, in characters. If dwHeadersLength is (DWORD)-1L and lpszHeaders is a null-terminated string, WinHTTP automatically calculates the length.  If dwHeadersLength is zero and lpszHeaders is NULL, no additional headers are sent.
        /// </param>
        /// <param name="optional">
        /// Param that contains an optional buffer to send after the headers have been sent. This can be used to support challenge/response authentication schemes for POST or PUT operations.  NULL if no optional data is to be sent. This must be &lt; number of bytes specified by parameter dwTotalLength. .
        /// </param>
        /// <param name="optionalLength">
        /// Unsigned long integer value that contains the length of the lpOptional data, in bytes. If this value is zero, no optional data is sent.
        /// </param>
        /// <param name="totalLength">
        /// Unsigned long integer value that contains the total content length. This must equal the number of bytes that are eventually written to the handle by calls to the WinHttpWriteData function after the request has been opened.
        /// </param>
        /// <param name="context">
        /// Pointer to an application-defined value that is passed, along with any status information related to this operation.
        /// </param>
        /// <returns>
        /// Indicates if the function succeeded or failed. Returns TRUE if successful, or FALSE otherwise.
        /// </returns>
        [DllImport("winhttp.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]

        public static extern uint WinHttpSendRequest(
            IntPtr request,
            [MarshalAs(UnmanagedType.LPWStr)] string headers,
            uint headersLength,
            IntPtr optional,
            uint optionalLength,
            uint totalLength,
            IntPtr context);

        /// <summary> The win http receive response.</summary>
        /// <param name="request">The request.</param>
        /// <param name="reserved">The reserved.</param>
        /// <returns>Indicates if the function succeeded or failed. Returns TRUE if successful, or FALSE otherwise.</returns>
        [DllImport("winhttp.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]

        public static extern uint WinHttpReceiveResponse(
            IntPtr request,
            IntPtr reserved);

        /// <summary> The win http query data available.</summary>
        /// <param name="request">The request.</param>
        /// <param name="numberOfBytesAvailable">The number of bytes available.</param>
        /// <returns>Indicates if the function succeeded or failed. Returns TRUE if successful, or FALSE otherwise.</returns>
        [DllImport("winhttp.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]

        public static extern uint WinHttpQueryDataAvailable(
            IntPtr request,
            ref uint numberOfBytesAvailable);

        /// <summary>Reads data from a handle opened by the WinHttpOpenRequest function.</summary>
        /// <param name="request">The request.</param>
        /// <param name="buffer">The buffer.</param>
        /// <param name="numberOfBytesToRead">The number of bytes to read.</param>
        /// <param name="numberOfBytesRead">The number of bytes read.</param>
        /// <returns>Indicates if the function succeeded or failed. Returns TRUE if successful, or FALSE otherwise.</returns>
        [DllImport("winhttp.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]

        public static extern uint WinHttpReadData(
            IntPtr request,
            IntPtr buffer,
            uint numberOfBytesToRead,
            ref uint numberOfBytesRead);

        /// <summary>
        /// Sets an Internet option.
        /// </summary>
        /// <param name="internet">
        /// Handle on which to set the option. Can be NULL.
        /// </param>
        /// <param name="option">
        /// Option to set.
        /// </param>
        /// <param name="buffer">
        /// Pointer to the buffer containing the option value.
        /// </param>
        /// <param name="bufferLength">
        /// Length of the lpBuffer buffer.
        /// </param>
        /// <returns>
        /// Returns TRUE if the option is set. Returns FALSE otherwise.
        /// </returns>
        [DllImport("winhttp.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern uint WinHttpSetOption(IntPtr internet, uint option, IntPtr buffer, uint bufferLength);

        /// <summary>
        /// Sets an Internet option.
        /// </summary>
        /// <param name="internet">
        /// Handle on which to set the option. Can be NULL.
        /// </param>
        /// <param name="option">
        /// Option to set.
        /// </param>
        /// <param name="buffer">
        /// Pointer to the buffer containing the option value.
        /// </param>
        /// <param name="bufferLength">
        /// Length of the lpBuffer buffer.
        /// </param>
        /// <returns>
        /// Returns TRUE if the option is set. Returns FALSE otherwise.
        /// </returns>
        [DllImport("winhttp.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern uint WinHttpSetOption(IntPtr internet, uint option, ref uint buffer, uint bufferLength);

        /// <summary>Sets the receive response timeout value for a request handle.</summary>
        /// <param name="internet">The internet.</param>
        /// <param name="timeout">The timeout.</param>
        /// <returns>The win http set receive response timeout option.</returns>
        public static bool WinHttpSetReceiveResponseTimeoutOption(IntPtr internet, uint timeout)
        {
            uint error = 0;
            return WinHttpSetReceiveResponseTimeoutOption(internet, timeout, out error);
        }

        /// <summary>Sets the receive response timeout value for a request handle.</summary>
        /// <param name="internet">The internet.</param>
        /// <param name="timeout">The timeout.</param>
        /// <param name="error">The error.</param>
        /// <returns>The win http set receive response timeout option.</returns>
        public static bool WinHttpSetReceiveResponseTimeoutOption(IntPtr internet, uint timeout, out uint error)
        {
            error = 0;
            var result = WinHttpSetOption(internet, (uint)WinHttpOption.WINHTTP_OPTION_RECEIVE_RESPONSE_TIMEOUT, ref timeout, (uint)Marshal.SizeOf(typeof(uint)));
            error = Kernel32NativeMethods.GetLastError();
            return result == EngineConstValue.True;
        }

        /// <summary>Sets the receive timeout value for a request handle.</summary>
        /// <param name="internet">The internet.</param>
        /// <param name="timeout">The timeout.</param>
        /// <returns>The win http set receive timeout option.</returns>
        public static bool WinHttpSetReceiveTimeoutOption(IntPtr internet, uint timeout)
        {
            uint error = 0;
            return WinHttpSetReceiveTimeoutOption(internet, timeout, out error);
        }

        /// <summary>Sets the receive timeout value for a request handle.</summary>
        /// <param name="internet">The internet.</param>
        /// <param name="timeout">The timeout.</param>
        /// <param name="error">The error.</param>
        /// <returns>The win http set receive timeout option.</returns>
        public static bool WinHttpSetReceiveTimeoutOption(IntPtr internet, uint timeout, out uint error)
        {
            error = 0;
            var result = WinHttpSetOption(internet, (uint)WinHttpOption.WINHTTP_OPTION_RECEIVE_TIMEOUT, ref timeout, (uint)Marshal.SizeOf(typeof(uint)));
            error = Kernel32NativeMethods.GetLastError();
            return result == EngineConstValue.True;
        }
    }
}
#pragma warning restore 1591
