/*
 * Defines the constants and plain structs shared by the channel wrapper. Two structs, a
 * length-plus-pointer buffer and a result-plus-pointer pair, are passed by reference to the native
 * library. The remaining structs are request and response shapes that are turned into JSON and
 * back. Each request struct carries Ver and RequestType, which callers fill from COMM_VER and one
 * of the CMD_ constants. COMM_OK is compared with the native commResult, and COMM_TIMEOUT is both
 * the native request timeout and the threshold for logging slow calls.
 */
using System;
using System.Runtime.InteropServices;

namespace EQCTransferHandle
{
    public class EQCChannelDataDefine
    {
        #region CommunicationHandle
        public const string COMM_CHANNELID = "79EB4448-1BEC-4521-8E38-8712EF77B09A";

        /// <summary>
        /// Laid out as a 32-bit length followed by a pointer, for the native side. Request buffers
        /// built by GenerateReqestData point to AllocHGlobal memory that EQCQuery frees after
        /// Request returns.
        /// </summary>
        public struct BinaryData
        {
            [MarshalAs(UnmanagedType.I4)]
            public int nLength;

            public IntPtr pData;

            /// <summary>
            /// Zero length and a null pointer; GenerateReqestData returns this unchanged for an
            /// empty string, so nothing is allocated.
            /// </summary>
            public static BinaryData Empty
            {
                get { return new BinaryData() { nLength = 0, pData = IntPtr.Zero }; }
            }
        }

        /// <summary>
        /// Filled by the native Request call. pResponse points to a BinaryData block that
        /// GetResponseStr reads, and the whole result goes back to ReleaseRspBuffer afterwards.
        /// </summary>
        public struct ResponseResult
        {
            [MarshalAs(UnmanagedType.I4)]
            public int commResult;

            public IntPtr pResponse;

            public static ResponseResult Empty
            {
                get { return new ResponseResult() { commResult = 0, pResponse = IntPtr.Zero }; }
            }
        }

        /// <summary>
        /// The only commResult treated as success; any other value, including the 0 left by Empty,
        /// makes EQCQuery return null.
        /// </summary>
        public const int COMM_OK = 1;
        /// <summary>
        /// Milliseconds. Passed to Request as its timeout and compared with elapsed time, so a call
        /// lasting 15000 ms or more is logged even if it succeeded.
        /// </summary>
        public const int COMM_TIMEOUT = 15000;

        #endregion

        #region EQCHandle

        public const string LABXPERT_NAME = "LabXpert";
        public const string COMM_VER = "1.0";

        #region JsonMsg
        public struct Group
        {
            public string Name;
            public string GroupID;
        }

        public enum QualityControlLevel
        {
            /// <summary>
            /// Default value of CmdQueryPI.Level when a caller does not set it.
            /// </summary>
            NONE,
            HIGH,
            MIDDLE,
            LOW
        }

        /// <summary>
        /// Field names become the JSON property names exactly as spelled, so renaming a field
        /// changes the message sent.
        /// </summary>
        public struct CmdQueryTarget
        {
            public string Ver;
            public string RequestType;
            public string LotNo;
            public bool IsAbroad;
        }

        public struct CmdQueryGroups
        {
            public string Ver;
            public string RequestType;
            public string Serial;
        }

        public struct CmdQueryPI
        {
            public string Ver;
            public string RequestType;
            public string Serial;
            public string GroupID;
            public QualityControlLevel Level;
        }

        public struct CmdQuerySDI
        {
            public string Ver;
            public string RequestType;
            public string Serial;
            public string LotNo;
            public string GroupID;
        }

        public struct CmdQuerySDIUpdate
        {
            public string Ver;
            public string RequestType;
            public string Serial;
            public string LotNo;
            public string Revision;
        }

        /// <summary>
        /// Only Result decides IvdQueryTarget's return value; the other fields reach callers solely
        /// inside the raw JSON bytes.
        /// </summary>
        public struct RespQueryTarget
        {
            public string Ver;
            public string RequestType;
            public string Crc;
            public string LotNo;
            public bool Result;
            public string Data;
        }

        public struct RespQueryGroups
        {
            public string Ver;
            public string RequestType;
            public Group[] Groups;
        }

        public struct RespSDIUpdate
        {
            public string Ver;
            public string RequestType;
            public bool Changed;
        }
        #endregion

        #region CmdRequestType
        /// <summary>
        /// RequestType values; each Ivd query method sets exactly one of them.
        /// </summary>
        public const string CMD_QUERY_TARGET = "QueryBCTarget";
        public const string CMD_QUERY_GROUPSDI = "QueryGroupSDI";
        public const string CMD_QUERY_GROUPPI = "QueryGroupPI";
        public const string CMD_QUERY_LABGROUP = "QueryLabGroup";
        public const string CMD_POLL_GROUPSDI = "PollGroupSDI";
        #endregion
        #endregion
    }
}
