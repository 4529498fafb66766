/*
 * Wraps a WinHTTP request handle opened on a connection handle, with methods for timeouts,
 * sending, receiving and reading the response that return success flags. WinHTTP expects the calls
 * in this order: Open, any timeouts, SendRequest, ReceiveResponse, then repeated
 * QueryDataAvailable or ReadAvailableData. Most operations come in pairs: one overload without an
 * error code, and one that reports Kernel32 GetLastError through an out parameter. Zero is the
 * invalid handle value, and releasing the handle calls WinHttpCloseHandle.
 */
using System;

namespace Quavito.Hematology.Utility
{
    public class WinHttpRequestHandle : MRSimpleSafeHandle
    {
        #region Constructor
        private WinHttpRequestHandle(IntPtr srcHandle)
            : base(srcHandle, IntPtr.Zero)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Every read of this property runs a new native query, so the value is never cached. A
        /// failed query also reports zero, which looks the same as an empty buffer.
        /// </summary>
        public uint NumberOfBytesAvailable
        {
            get
            {
                uint numberOfBytesAvailable = 0;

                bool queryResult = this.QueryDataAvailable(out numberOfBytesAvailable);
                uint resultNumberOfBytesAvailable = queryResult ? numberOfBytesAvailable : 0;
                return resultNumberOfBytesAvailable;
            }
        }
        #endregion

        #region Methods
        public static WinHttpRequestHandle Open(
            WinHttpConnectionHandle connection,
            string verb,
            string objectName,
            string version,
            string referer,
            string[] acceptTypes,
            WinHttpNativeMethods.WinHttpFlag flags)
        {
            // A null connection returns null rather than throwing, the same result as when
            // WinHttpOpenRequest returns zero.
            if (connection == null)
            {
                return null;
            }

            IntPtr requestHandle = WinHttpNativeMethods.WinHttpOpenRequest(
                connection.Handle,
                verb,
                objectName,
                version,
                referer,
                acceptTypes,
                flags
                );

            if (requestHandle == IntPtr.Zero)
            {
                return null;
            }

            return new WinHttpRequestHandle(requestHandle);
        }

        public bool SetReceiveTimeout(uint timeout)
        {
            return WinHttpNativeMethods.WinHttpSetReceiveTimeoutOption(this.handle, timeout);
        }

        public bool SetReceiveTimeout(uint timeout, out uint error)
        {
            return WinHttpNativeMethods.WinHttpSetReceiveTimeoutOption(this.handle, timeout, out error);
        }

        public bool SetReceiveResponseTimeout(uint timeout)
        {
            return WinHttpNativeMethods.WinHttpSetReceiveResponseTimeoutOption(this.handle, timeout);
        }

        public bool SetReceiveResponseTimeout(uint timeout, out uint error)
        {
            return WinHttpNativeMethods.WinHttpSetReceiveResponseTimeoutOption(this.handle, timeout, out error);
        }

        /// <summary>
        /// The header length passed is the string's character count, or zero for null headers. No
        /// body buffer is sent here, and totalLength is passed through as the declared total
        /// length.
        /// </summary>
        public bool SendRequest(string headers, IntPtr context, uint totalLength)
        {
            uint result = WinHttpNativeMethods.WinHttpSendRequest(this.handle, headers, headers == null ? 0 : (uint)headers.Length, IntPtr.Zero, 0, totalLength, IntPtr.Zero);
            return (result == 1);
        }

        public bool SendRequest(IntPtr context, uint totalLength, out uint error)
        {
            uint result = WinHttpNativeMethods.WinHttpSendRequest(this.handle, null, 0, IntPtr.Zero, 0, totalLength, IntPtr.Zero);
            // The last error is read right after the send call, before any other native call can
            // overwrite it. On success it may still hold an earlier code, so treat it as
            // meaningful only when false is returned.
            error = Kernel32NativeMethods.GetLastError();
            return (result == 1);
        }

        public bool ReceiveResponse(out uint error)
        {
            uint result = WinHttpNativeMethods.WinHttpReceiveResponse(this.handle, IntPtr.Zero);
            error = Kernel32NativeMethods.GetLastError();
            return (result == 1);
        }

        public bool QueryDataAvailable(out uint numberOfBytesAvailable)
        {
            uint error = 0;
            return this.QueryDataAvailable(out numberOfBytesAvailable, out error);
        }

        public bool QueryDataAvailable(out uint numberOfBytesAvailable, out uint error)
        {
            // Both outputs are reset first. The count is passed by ref so that WinHTTP fills it
            // in.
            numberOfBytesAvailable = 0;
            error = 0;
            uint result = WinHttpNativeMethods.WinHttpQueryDataAvailable(this.handle, ref numberOfBytesAvailable);
            error = Kernel32NativeMethods.GetLastError();
            return (result == 1);
        }

        public byte[] ReadAvailableData()
        {
            uint error = 0;
            return this.ReadAvailableData(out error);
        }


        /// <summary>
        /// Returns null when the availability query fails, an empty array when no bytes are
        /// waiting, and otherwise the bytes actually read. The error reports whichever native call
        /// ran last.
        /// </summary>
        public byte[] ReadAvailableData(out uint error)
        {
            error = 0;

            // query how many bytes in response are waiting
            uint numberOfBytesAvailable = 0;
            uint queryError = 0;
            bool queryResult = this.QueryDataAvailable(out numberOfBytesAvailable, out queryError);
            error = queryError;

            // if this query failed, return null
            if (queryResult == false)
            {
                return null;
            }

            // if there is some data available...
            if (numberOfBytesAvailable > 0)
            {
                // The buffer is sized from a zeroed managed array of the available length. The
                // using block disposes the unmanaged memory once the result has been copied out.
                using (UnmanagedMemoryHandle pResponse = new UnmanagedMemoryHandle(new byte[numberOfBytesAvailable]))
                {
                    // read all the data
                    uint numberOfBytesRead = 0;
                    // The number of bytes actually read comes back through numberOfBytesRead and
                    // can be smaller than the amount requested.
                    WinHttpNativeMethods.WinHttpReadData(
                        this.handle,
                        pResponse.Ptr,
                        numberOfBytesAvailable,
                        ref numberOfBytesRead
                        );

                    uint pResponseError = Kernel32NativeMethods.GetLastError();
                    error = pResponseError;

                    // Example: with 512 bytes available but 300 read, the result holds the first
                    // 300 bytes. Taking the minimum with the buffer length keeps Array.Copy within
                    // the source array.
                    uint smallerResultLength = Math.Min((uint)pResponse.Length, numberOfBytesRead);
                    byte[] data = pResponse.ReadBytes();
                    var result = new byte[smallerResultLength];
                    Array.Copy(data, result, smallerResultLength);
                    return result;
                }
            }
            else
            {
                // An empty array rather than null lets callers tell the end of the data apart from
                // a failed query.
                return new byte[] { };
            }
        }

        protected static bool IsHandleValueInvalid(IntPtr handle)
        {
            return handle == IntPtr.Zero;
        }
        #endregion

        #region Overrides
        protected override bool IsInvalidHandle(IntPtr handleValue)
        {
            return IsHandleValueInvalid(handleValue);
        }

        protected override void ReleaseHandle(IntPtr handleValue)
        {
            WinHttpNativeMethods.WinHttpCloseHandle(handleValue);
            handleValue = IntPtr.Zero;
        }
        #endregion
    }
}
