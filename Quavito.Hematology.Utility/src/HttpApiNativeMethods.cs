namespace Quavito.Hematology.Utility
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.InteropServices;

    /// <summary>
    /// httpapi functions, structures and constants (http.h).
    /// </summary>
    [GeneratedCode("ByManualWritten", "1.0")]
    public static class HttpApiNativeMethods
    {
        private const string DllName = "httpapi.dll";

        public const uint ERROR_MORE_DATA = 234;

        public const uint ERROR_IO_PENDING = 997;

        #region Enums

        [Flags]
        public enum HttpCreateRequestQueueFlag : uint
        {
            None = 0,
            HTTP_CREATE_REQUEST_QUEUE_FLAG_OPEN_EXISTING = 0x00000001,
            HTTP_CREATE_REQUEST_QUEUE_FLAG_CONTROLLER = 0x00000002,
        }

        [Flags]
        public enum HttpReceiveRequestFlag : uint
        {
            None = 0,
            HTTP_RECEIVE_REQUEST_FLAG_COPY_BODY = 0x00000001,
            HTTP_RECEIVE_REQUEST_FLAG_FLUSH_BODY = 0x00000002,
        }

        [Flags]
        public enum HttpSendResponseFlag : uint
        {
            None = 0,
            HTTP_SEND_RESPONSE_FLAG_DISCONNECT = 0x00000001,
            HTTP_SEND_RESPONSE_FLAG_MORE_DATA = 0x00000002,
            HTTP_SEND_RESPONSE_FLAG_BUFFER_DATA = 0x00000004,
        }

        public enum HttpDataChunkType : uint
        {
            FromMemory = 0,
            FromFileHandle = 1,
            FromFragmentCache = 2,
            FromFragmentCacheEx = 3,
        }

        #endregion

        #region Structures

        /// <summary>
        /// HTTPAPI_VERSION
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct HttpApiVersion
        {
            public ushort Major;
            public ushort Minor;

            public HttpApiVersion(ushort major, ushort minor)
            {
                this.Major = major;
                this.Minor = minor;
            }
        }

        /// <summary>
        /// FromMemory member of the HTTP_DATA_CHUNK union.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct HttpDataChunkDummyFromMemory
        {
            public IntPtr Buffer;
            public uint BufferLength;

            public static HttpDataChunkDummyFromMemory Empty
            {
                get { return new HttpDataChunkDummyFromMemory(); }
            }
        }

        /// <summary>
        /// The union of HTTP_DATA_CHUNK.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct HttpDataChunkDummy
        {
            public HttpDataChunkDummyFromMemory FromMemory;

            public static HttpDataChunkDummy Empty
            {
                get { return new HttpDataChunkDummy(); }
            }
        }

        /// <summary>
        /// HTTP_DATA_CHUNK
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct HttpDataChunk
        {
            public uint DataChunkType;
            public HttpDataChunkDummy Dummy;

            public static HttpDataChunk Empty
            {
                get { return new HttpDataChunk(); }
            }
        }

        /// <summary>
        /// HTTP_LOG_FIELDS_DATA
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct HttpLogFieldsData
        {
            public uint LogDataType;
            public ushort UserNameLength, UriStemLength, ClientIpLength, ServerNameLength, ServiceNameLength, ServerIpLength,
                MethodLength, UriQueryLength, HostLength, UserAgentLength, CookieLength, ReferrerLength;
            public IntPtr UserName, UriStem, ClientIp, ServerName, ServiceName, ServerIp,
                Method, UriQuery, Host, UserAgent, Cookie, Referrer;
            public ushort ServerPort;
            public ushort ProtocolStatus;
            public uint Win32Status;
            public int MethodNum;
            public ushort SubStatus;

            public static HttpLogFieldsData Empty
            {
                get { return new HttpLogFieldsData(); }
            }
        }

        /// <summary>
        /// HTTP_KNOWN_HEADER
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct HttpKnownHeader
        {
            public ushort RawValueLength;
            public IntPtr RawValue;
        }

        /// <summary>
        /// HTTP_REQUEST_V2, with its nested structures laid out in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct HttpRequestV2
        {
            public uint Flags;
            public ulong ConnectionId;
            public ulong RequestId;
            public ulong UrlContext;
            public ushort MajorVersion;
            public ushort MinorVersion;
            public int Verb;
            public ushort UnknownVerbLength;
            public ushort RawUrlLength;
            public IntPtr UnknownVerb;
            public IntPtr RawUrl;
            public ushort FullUrlLength, HostLength, AbsPathLength, QueryStringLength;
            public IntPtr FullUrl, Host, AbsPath, QueryString;
            public IntPtr RemoteAddress;
            public IntPtr LocalAddress;
            public ushort UnknownHeaderCount;
            public IntPtr UnknownHeaders;
            public ushort TrailerCount;
            public IntPtr Trailers;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 41)]
            public HttpKnownHeader[] KnownHeaders;
            public ulong BytesReceived;
            public ushort EntityChunkCount;
            public IntPtr EntityChunks;
            public ulong RawConnectionId;
            public IntPtr SslInfo;
            public ushort RequestInfoCount;
            public IntPtr RequestInfo;
        }

        /// <summary>
        /// A received request, copied out of the receive buffer.
        /// </summary>
        public class HttpRequestData
        {
            /// <summary>
            /// The request header; its pointers are valid only while the receive buffer lives.
            /// </summary>
            public HttpRequestV2 Request { get; private set; }

            public string RawUrl { get; private set; }

            public static HttpRequestData FromPtr(IntPtr ptr)
            {
                HttpRequestV2 request = (HttpRequestV2)Marshal.PtrToStructure(ptr, typeof(HttpRequestV2));
                return new HttpRequestData
                {
                    Request = request,
                    RawUrl = request.RawUrl == IntPtr.Zero ? string.Empty : Marshal.PtrToStringAnsi(request.RawUrl, request.RawUrlLength),
                };
            }
        }

        #endregion

        #region Functions

        [DllImport(DllName, EntryPoint = "HttpCreateRequestQueue", ExactSpelling = true, CharSet = CharSet.Unicode)]
        public static extern UInt32 HttpCreateRequestQueue(HttpApiVersion version, string name, IntPtr securityAttributes, UInt32 flags, ref IntPtr requestQueueHandle);

        [DllImport(DllName, EntryPoint = "HttpCreateRequestQueue", ExactSpelling = true, CharSet = CharSet.Unicode)]
        public static extern UInt32 HttpCreateRequestQueue(HttpApiVersion version, string name, ref WinNtNativeMethods.SecurityAttributes securityAttributes, UInt32 flags, ref IntPtr requestQueueHandle);

        [DllImport(DllName, EntryPoint = "HttpCloseRequestQueue", ExactSpelling = true)]
        public static extern UInt32 HttpCloseRequestQueue(IntPtr requestQueueHandle);

        [DllImport(DllName, EntryPoint = "HttpReceiveHttpRequest", ExactSpelling = true)]
        public static extern UInt32 HttpReceiveHttpRequest(IntPtr requestQueueHandle, UInt64 requestId, UInt32 flags, IntPtr requestBuffer, UInt32 requestBufferLength, ref UInt32 bytesReturned, IntPtr overlapped);

        [DllImport(DllName, EntryPoint = "HttpSendHttpResponse", ExactSpelling = true)]
        public static extern UInt32 HttpSendHttpResponse(IntPtr requestQueueHandle, UInt64 requestId, UInt32 flags, IntPtr httpResponse, IntPtr cachePolicy, ref UInt32 bytesSent, IntPtr reserved1, UInt32 reserved2, IntPtr overlapped, IntPtr logData);

        [DllImport(DllName, EntryPoint = "HttpSendResponseEntityBody", ExactSpelling = true)]
        public static extern UInt32 HttpSendResponseEntityBody(IntPtr requestQueueHandle, UInt64 requestId, UInt32 flags, UInt16 entityChunkCount, IntPtr entityChunks, ref UInt32 bytesSent, IntPtr reserved1, UInt32 reserved2, IntPtr overlapped, ref HttpLogFieldsData logData);

        [DllImport(DllName, EntryPoint = "HttpWaitForDemandStart", ExactSpelling = true)]
        public static extern UInt32 HttpWaitForDemandStart(IntPtr requestQueueHandle, IntPtr overlapped);

        #endregion
    }
}
