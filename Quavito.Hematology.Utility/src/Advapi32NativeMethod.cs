namespace Quavito.Hematology.Utility
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Security;


    /// <summary>
    /// Provides managed wrapper of Advanced Windows 32 Base API
    /// </summary>
    [GeneratedCode("ByManualWritten", "1.0")]
    public class Advapi32NativeMethod
    {
        private Advapi32NativeMethod() { }

        /// <summary>
        /// The OpenProcessToken function opens the access token associated with a process.
        /// </summary>
        /// <param name="processHandle">A handle to the process whose access token is opened. The process must have the PROCESS_QUERY_INFORMATION access permission.</param>
        /// <param name="desiredAccess">Specifies an access mask that specifies the requested types of access to the access token</param>
        /// <param name="tokenHandle">A pointer to a handle that identifies the newly opened access token when the function returns.</param>
        /// <returns>If the function succeeds, the return value is true. If the function fails, the return value is false</returns>
        [DllImport("Advapi32.dll", EntryPoint = "OpenProcessToken", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern UInt32
            OpenProcessToken(
                IntPtr processHandle,
                UInt32 desiredAccess,
                ref IntPtr tokenHandle);

        /// <summary>
        /// The GetTokenInformation function retrieves a specified type of information about an access token. The calling process must have appropriate access rights to obtain the information.
        /// </summary>
        /// <param name="tokenHandle">TokenHandle of type IntPtr -- A handle to an access token from which information is retrieved.</param>
        /// <param name="tokenInformationClass">Specifies a value from the TOKEN_INFORMATION_CLASS enumerated type to identify the type of information the function retrieves.</param>
        /// <param name="tokenInformation">A pointer to a buffer the function fills with the requested information.</param>
        /// <param name="tokenInformationLength">Specifies the size, in bytes, of the buffer pointed to by the tokenInformation parameter. If tokenInformation is NULL, this parameter must be zero.</param>
        /// <param name="returnLength">Returns the number of bytes returned</param>
        /// <returns>If the function succeeds, the return value is true. If the function fails, the return value is false</returns>
        [DllImport("Advapi32.dll", EntryPoint = "GetTokenInformation", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern UInt32
            GetTokenInformation(
                IntPtr tokenHandle,
                UInt32 tokenInformationClass,
                IntPtr tokenInformation,
                UInt32 tokenInformationLength,
                ref UInt32 returnLength);
        #region Helpers

        internal static bool RetryWhenInsufficientBuffer(int error)
        {
            // ERROR_INSUFFICIENT_BUFFER
            return (122 == error);
        }

        /// <summary>
        /// Generic helper method for the pattern of calling GetTokenInformation to get variable length token info.
        /// </summary>
        /// <typeparam name="TTokenInformation"></typeparam>
        /// <param name="tokenHandle">See <see cref="GetTokenInformation"/> detail.</param>
        /// <param name="tokenInformationClass">See <see cref="GetTokenInformation"/> detail</param>
        /// <param name="convertor">Function to convert result to type TTokenInformation</param>
        /// <returns></returns>
        internal static TTokenInformation GetVariableLengthTokenInformation<TTokenInformation>(
                                        IntPtr tokenHandle,
                                        WinNtNativeMethods.TokenInformationClass tokenInformationClass,
                                        int startLength,
                                        // <--- IntPtr tokenInformation, int tokenInformationLength
                                        Func<IntPtr, int, TTokenInformation> convertor,
                                        Func<int, bool> retryPredicator,
                                        TTokenInformation defaultInformation)
        {
            bool retry = true;
            TTokenInformation information = defaultInformation;

            int bufferLength = startLength;

            retry = TryGetTokenInformation(tokenHandle, tokenInformationClass, ref bufferLength, convertor, retryPredicator, ref information);
            while (retry)  //Retry get token information
            {
                retry = TryGetTokenInformation(tokenHandle, tokenInformationClass, ref bufferLength, convertor, retryPredicator, ref information);
            }

            return information;
        }


        private static bool TryGetTokenInformation<TTokenInformation>(
            IntPtr tokenHandle,
            WinNtNativeMethods.TokenInformationClass tokenInformationClass,
            ref int bufferLength,
            Func<IntPtr, int, TTokenInformation> convertor,
            Func<int, bool> retryPredicator,
            ref TTokenInformation information)
        {
            int length = bufferLength;
            bufferLength *= 2;

            byte[] buffers = new byte[length];

            UInt32 returnLength = 0;
            using (UnmanagedMemoryHandle unmanagedMemory = new UnmanagedMemoryHandle(buffers))
            {
                UInt32 success = GetTokenInformation(tokenHandle, (UInt32)tokenInformationClass, unmanagedMemory.Ptr, (UInt32)unmanagedMemory.Length, ref returnLength);

                bool bSucess = (0 != success);
                int lastError = Marshal.GetLastWin32Error();
                bool retry = !bSucess && retryPredicator(lastError);

                if (bSucess)
                {
                    information = convertor(unmanagedMemory.Ptr, (int)returnLength);
                }

                return retry;
            }

        }
        #endregion
    }
}
